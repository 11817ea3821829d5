/*
 * Forwards each numbering-sequence call to a DbLoodsmanSession wrapper on the client's database
 * session, which the base class resolves on first use of db. GetSequences turns its object
 * argument into a nullable int through ConvertEx.CheckNullableIntParameter, handing it the
 * parameter's name, and reads the rows with MethodResult. InsSequence hands the wrapper's new id
 * back through its out object parameter.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// Последовательности нумерации (справочник конфигурации).
/// </summary>
internal class SequenceSystem : ServiceComponentBase, ISequenceContract
{
   /// <summary>
   /// Passing the accessor lets ClientSession come first from the ServiceOperationContext feature
   /// of the current HTTP request. It falls back to ServiceOperationContext.Current only when the
   /// request carries none.
   /// </summary>
   public SequenceSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      : base(dbSessionProvider, httpContextAccessor)
   {
   }

   /// <inheritdoc/>
   public void DropSequence(int inId) =>
      DbLoodsmanSession.CED_DropSequence(db, inId);

   /// <summary>
   /// All sequences, or only the one of vaNumeratorId when it is given.
   /// </summary>
   public TableResult GetSequences(object vaNumeratorId) =>
      DbLoodsmanSession.CVI_GetSequences(db, ConvertEx.CheckNullableIntParameter(vaNumeratorId, nameof(vaNumeratorId)), MethodResult);

   /// <inheritdoc/>
   public void InsSequence(string stName, string stFormat, int inIncrement, int inMinValue, int inMaxValue, int inIsCycled, out object inNewId) =>
      inNewId = DbLoodsmanSession.CED_InsSequence(db, stName, stFormat, inIncrement, inMinValue, inMaxValue, inIsCycled);

   /// <inheritdoc/>
   public void ResetSequence(int inId) =>
      DbLoodsmanSession.CED_ResetSequence(db, inId);

   /// <inheritdoc/>
   public void UpdateSequence(int inId, string stName, string stFormat, int inIncrement, int inMinValue, int inMaxValue, int inIsCycled) =>
      DbLoodsmanSession.CED_UpdateSequence(db, inId, stName, stFormat, inIncrement, inMinValue, inMaxValue, inIsCycled);
}

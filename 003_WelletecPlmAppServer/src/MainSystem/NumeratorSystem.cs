/*
 * Maps the numerator contract onto DbLoodsmanSession procedures on the inherited db, one call per
 * member, with no state kept here. Creating, updating and resetting go to CED_ procedures, reading
 * a definition to CVI_GetSequences, and the next value to PROC_GetNextNumeratorValue.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.MainSystem;

/// <summary>
/// Нумераторы: последовательности нумерации и выдача их следующих значений.
/// </summary>
internal class NumeratorSystem : ServiceComponentBase, INumeratorContract
{
   /// <summary>
   /// Unlike the note and configuration systems, this constructor also hands the HTTP context
   /// accessor to ServiceComponentBase.
   /// </summary>
   public NumeratorSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
      : base(dbSessionProvider, httpContextAccessor)
   {
   }

   /// <inheritdoc/>
   public TableResult GetSequencesByName(string name) =>
      DbLoodsmanSession.PROC_GetSequencesByName(db, name, MethodResult);

   /// <inheritdoc/>
   public int CreateNumerator(string name, string patterns, int step, long minValue, long maxValue, bool isCycled) =>
      DbLoodsmanSession.CED_InsSequence(db, name, patterns, step, minValue, maxValue, isCycled ? 1 : 0);

   /// <inheritdoc/>
   public void UpdateNumerator(int id, string name, string patterns, int step, long minValue, long maxValue, bool isCycled) =>
      DbLoodsmanSession.CED_UpdateSequence(db, id, name, patterns, step, minValue, maxValue, isCycled ? 1 : 0);

   /// <summary>
   /// 0 when the numerator has no next value.
   /// </summary>
   public int GetNextNumeratorValue(int id) =>
      (int)DbLoodsmanSession.PROC_GetNextNumeratorValue(db, id);

   /// <inheritdoc/>
   public void ResetNumerator(int id) =>
      DbLoodsmanSession.CED_ResetSequence(db, id);

   /// <inheritdoc/>
   public TableResult GetInfoAboutNumerator(int id) =>
      DbLoodsmanSession.CVI_GetSequences(db, id, MethodResult);
}

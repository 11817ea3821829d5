/*
 * Each member hands its arguments unchanged to one DbLoodsmanSession procedure on the session's db
 * and does no checking of its own. SetTempFixedContext is the only member that returns an int from
 * its procedure, and the others take a fixedContextId. The two reads pass TableResult as the
 * procedure's type argument along with MethodResult.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Фиксированные контексты версии как данные: правило, конечное изделие, значения быстрых параметров и версии,
   /// зафиксированные для связей. Контекст принадлежит пользователю сессии до публикации под именем.
   /// </summary>
   internal partial class EffectivitySystem
   {
      public int SetTempFixedContext( int versionId, int effRuleId, int finalProductId ) =>
         DbLoodsmanSession.PROC_NewFixedContext( db, versionId, effRuleId, finalProductId );

      public TableResult GetVersionFixedContexts( int versionId ) =>
         DbLoodsmanSession.PROC_GetVersionFixedContexts<TableResult>( db, versionId, MethodResult );

      public void PublishFixedContext( int fixedContextId, string name ) => DbLoodsmanSession.PROC_PublishFixedContext( db, fixedContextId, name );

      public void ClearFixedContext( int fixedContextId ) => DbLoodsmanSession.PROC_ClearFixedContext( db, fixedContextId );

      public void DeleteFixedContext( int fixedContextId ) => DbLoodsmanSession.PROC_DelFixedContext( db, fixedContextId );

      /// <summary>
      /// The method is void, so nothing the procedure produces for the copy is passed back to the
      /// caller.
      /// </summary>
      public void CopyFixedContext( int sourceFixedContextId ) => DbLoodsmanSession.PROC_CopyFixedContext( db, sourceFixedContextId );

      /// <summary>
      /// isAnyValue goes to the procedure beside paramValue, and this wrapper does not reconcile
      /// the two.
      /// </summary>
      public void SetFixedContextRuleQuickParamValue( int fixedContextId, int paramType, string paramName, string paramValue, bool isAnyValue ) =>
         DbLoodsmanSession.PROC_SetFixedContextQuickParam( db, fixedContextId, paramType, paramName, paramValue, isAnyValue );

      public TableResult GetFixedContexRuleQuickParamValues( int fixedContextId ) =>
         DbLoodsmanSession.PROC_GetFixedContextQuickParams<TableResult>( db, fixedContextId, MethodResult );

      public void FixLink( int fixedContextId, int linkId, int versionId ) => DbLoodsmanSession.PROC_FixLink( db, fixedContextId, linkId, versionId );

      /// <summary>
      /// Takes the same three arguments as FixLink, versionId included, and passes all of them on.
      /// </summary>
      public void UnfixLink( int fixedContextId, int linkId, int versionId ) => DbLoodsmanSession.PROC_UnfixLink( db, fixedContextId, linkId, versionId );
   }
}

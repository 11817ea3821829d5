/*
 * Each member forwards its arguments to one DbLoodsmanSession procedure on the session's db,
 * returning the procedure's int where it has one and a TableResult for the reads. Several members
 * share one procedure and differ only in which arguments they fill. A wrapper that changes one
 * field of a rule or component passes null for the other, so no wrapper here sends both at once.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Правила эффективности как данные: общие и собственные правила пользователя сессии, их компоненты по порядку, область
   /// типов компонента и параметры (тип 0 — состояние версии, 1 — атрибут эффективности) с признаком быстрого изменения
   /// и значением по умолчанию, общими для правила.
   /// </summary>
   internal partial class EffectivitySystem
   {
      public int NewEffRule( string name, int singleVersion ) => DbLoodsmanSession.PROC_NewEffRule( db, name, singleVersion );

      /// <summary>
      /// Passes null for singleVersion, and SetEffRuleSingleVersion below does the reverse by
      /// passing null for the name.
      /// </summary>
      public void RenameEffRule( int id, string name ) => DbLoodsmanSession.PROC_UpdEffRule( db, id, name, null );

      public void SetEffRuleSingleVersion( int id, int singleVersion ) => DbLoodsmanSession.PROC_UpdEffRule( db, id, null, singleVersion );

      /// <summary>
      /// The flag is false here and true in MakeEffRuleOwn, and the same procedure serves both.
      /// </summary>
      public void MakeEffRuleCommon( int id ) => DbLoodsmanSession.PROC_SetEffRuleOwner( db, id, false );

      public void MakeEffRuleOwn( int id ) => DbLoodsmanSession.PROC_SetEffRuleOwner( db, id, true );

      public void DelEffRule( int id ) => DbLoodsmanSession.PROC_DelEffRule( db, id );

      public TableResult GetEffRules() => DbLoodsmanSession.PROC_GetEffRules<TableResult>( db, MethodResult );

      public int AddRuleComponent( int ruleId ) => DbLoodsmanSession.PROC_AddRuleComponent( db, ruleId );

      /// <summary>
      /// Returns the procedure's int rather than echoing position.
      /// </summary>
      public int SetRuleComponentPosition( int ruleComponentId, int position ) =>
         DbLoodsmanSession.PROC_SetRuleComponentPosition( db, ruleComponentId, position );

      public void SetRuleComponentExactStructure( int ruleComponentId, bool exactStructure ) =>
         DbLoodsmanSession.PROC_UpdRuleComponent( db, ruleComponentId, exactStructure, null );

      /// <summary>
      /// A null array is sent as an empty one, and the ids then go through ConvertEx.ToBigEndian
      /// before the call, so null and new int[0] reach the procedure in the same form.
      /// </summary>
      public void SetRuleComponentScope( int ruleComponentId, int[] types ) =>
         DbLoodsmanSession.PROC_SetRuleComponentScope( db, ruleComponentId, ConvertEx.ToBigEndian( types ?? [] ) );

      public void SetRuleComponentTypeDocScope( int ruleComponentId, int typeDocScope ) =>
         DbLoodsmanSession.PROC_UpdRuleComponent( db, ruleComponentId, null, typeDocScope );

      public void DelRuleComponent( int ruleComponentId ) => DbLoodsmanSession.PROC_DelRuleComponent( db, ruleComponentId );

      public TableResult GetRuleComponents( int ruleId ) => DbLoodsmanSession.PROC_GetRuleComponents<TableResult>( db, ruleId, MethodResult );

      public TableResult GetRuleComponentScope( int ruleComponentId ) =>
         DbLoodsmanSession.PROC_GetRuleComponentScope<TableResult>( db, ruleComponentId, MethodResult );

      /// <summary>
      /// Passes isNoValue as false and its own isQuickChange, while SetRuleComponentParam passes
      /// its isNoValue and null for isQuickChange, so neither overload sets all three flags.
      /// </summary>
      public void SetRuleComponentParamValue( int ruleComponentId, int paramType, string paramName, string paramValue, bool isAnyValue, bool isQuickChange ) =>
         DbLoodsmanSession.PROC_SetRuleComponentParam( db, ruleComponentId, paramType, paramName, paramValue, isAnyValue, false, isQuickChange );

      public void SetRuleComponentParam( int ruleComponentId, int paramType, string paramName, string paramValue, bool isAnyValue, bool isNoValue ) =>
         DbLoodsmanSession.PROC_SetRuleComponentParam( db, ruleComponentId, paramType, paramName, paramValue, isAnyValue, isNoValue, null );

      public void DelRuleComponentParamValue( int ruleComponentId, int paramType, string paramName ) =>
         DbLoodsmanSession.PROC_DelRuleComponentParam( db, ruleComponentId, paramType, paramName );

      public TableResult GetRuleComponentParams( int ruleComponentId ) =>
         DbLoodsmanSession.PROC_GetRuleComponentParams<TableResult>( db, ruleComponentId, MethodResult );

      public TableResult GetRuleParams( int ruleId ) => DbLoodsmanSession.PROC_GetRuleParams<TableResult>( db, ruleId, MethodResult );

      /// <summary>
      /// defaultValueType and defaultValue are passed as given, together with isQuickChange, for
      /// the parameter named by ruleId, paramType and paramName.
      /// </summary>
      public void UpdateRuleParam( int ruleId, int paramType, string paramName, bool isQuickChange, int defaultValueType, string defaultValue ) =>
         DbLoodsmanSession.PROC_UpdateRuleParam( db, ruleId, paramType, paramName, isQuickChange, defaultValueType, defaultValue );
   }
}

/*
 * Each member in this part is one call to Error.ThrowMethodNotSupported that passes only the
 * member's own name as a string, so no call here reaches the database or changes state. The int
 * members return the helper's result, while the void ones call it as an expression statement and
 * drop it. The name string is written by hand in each member, so renaming a member means changing
 * its literal as well.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   internal partial class EffectivitySystem
   {
      // Запись структур версий и их состояний, эффективная структура: типы структур не хранятся (ConfigEffectivity не поддерживает
      // NewObjectStructureType), у версии только базовая структура (EffectivitySystem.Structures.cs); в сборке их никто не вызывает.

      public int AddVersionStructure( int versionId, int structureTypeId ) => Error.ThrowMethodNotSupported( "AddVersionStructure" );
      public void DelVersionStructure( int structureId ) => Error.ThrowMethodNotSupported( "DelVersionStructure" );
      /// <summary>
      /// The helper receives none of the seven arguments, occurrence ids and quick parameter values
      /// included; only the name goes to it.
      /// </summary>
      public TableResult GetEffectiveStructure( int versionId, int structureTypeId, int ruleId, int contextVersionId, int[] occurrenceIds, object[] quickParamValues, int fixedContextId ) =>
         Error.ThrowMethodNotSupported( "GetEffectiveStructure" );
      /// <summary>
      /// A state name is taken for the version structure, but no state is written.
      /// </summary>
      public void SetVersionStructureState( int versionStructureId, string stateName ) =>
         Error.ThrowMethodNotSupported( "SetVersionStructureState" );

      // Запись вхождений (это связи версии) и их эффективностей: в сборке их никто не вызывает (связи пишет EditObject,
      // эффективности связей — AddLinkEffectivity).

      public int AddOccurrence( int structureId, int versionId, int linkTypeId, double minQuantity, double maxQuantity, string unitId ) =>
         Error.ThrowMethodNotSupported( "AddOccurrence" );
      public void UpdOccurrence( int occurrenceId, double minQuantity, double maxQuantity, string unitId ) =>
         Error.ThrowMethodNotSupported( "UpdOccurrence" );
      public void DelOccurrence( int occurrenceId ) => Error.ThrowMethodNotSupported( "DelOccurrence" );
      /// <summary>
      /// attrValue is an object with a separate unitId here, and neither is converted or checked
      /// before the helper call.
      /// </summary>
      public void SetOccurrenceAttrValue( int occurrenceId, string attrName, object attrValue, string unitId ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceAttrValue" );
      public void DelOccurrenceAttrValue( int occurrenceId, string attrName ) => Error.ThrowMethodNotSupported( "DelOccurrenceAttrValue" );
      /// <summary>
      /// Returns int like AddOccurrence, but the int comes from the helper, so no occurrence
      /// effectivity id is produced.
      /// </summary>
      public int AddOccurrenceEff( int occurrenceId, int effTypeId, int versionId ) => Error.ThrowMethodNotSupported( "AddOccurrenceEff" );
      /// <summary>
      /// Takes a context version like SetAbsOccurrenceEffContext below, and both end at the helper.
      /// </summary>
      public void SetOccurrenceEffContext( int occurrenceEffId, int contextVersionId ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceEffContext" );
      public void DelOccurrenceEff( int occurrenceEffId ) => Error.ThrowMethodNotSupported( "DelOccurrenceEff" );
      public void SetOccurrenceEffAttrValue( int occurrenceEffId, string attrName, string attrValue ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceEffAttrValue" );
      public void DelOccurrenceEffAttrValue( int occurrenceEffId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelOccurrenceEffAttrValue" );

      // Запись абсолютных вхождений (это абсолютные связи: AddAbsLink и другие): в сборке их никто не вызывает.

      public int AddAbsOccurrence( int versionStructureId, int occurrenceId, int[] ids ) =>
         Error.ThrowMethodNotSupported( "AddAbsOccurrence" );
      public void DelAbsOccurrence( int absOccurrenceId ) => Error.ThrowMethodNotSupported( "DelAbsOccurrence" );
      public void SetAbsOccurrenceAttrValue( int absOccurrenceId, string attrName, object attrValue, string unitId ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceAttrValue" );
      public void DelAbsOccurrenceAttrValue( int absOccurrenceId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelAbsOccurrenceAttrValue" );
      /// <summary>
      /// Like AddOccurrenceEff, it takes effTypeId and versionId and returns the helper's int.
      /// </summary>
      public int AddAbsOccurrenceEff( int absOccurrenceId, int effTypeId, int versionId ) =>
         Error.ThrowMethodNotSupported( "AddAbsOccurrenceEff" );
      public void SetAbsOccurrenceEffContext( int absOccurrenceEffId, int contextVersionId ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceEffContext" );
      public void DelAbsOccurrenceEff( int absOccurrenceEffId ) => Error.ThrowMethodNotSupported( "DelAbsOccurrenceEff" );
      /// <summary>
      /// attrValue is a string here, as in SetOccurrenceEffAttrValue, unlike the object attrValue
      /// of SetAbsOccurrenceAttrValue.
      /// </summary>
      public void SetAbsOccurrenceEffAttrValue( int absOccurrenceEffId, string attrName, string attrValue ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceEffAttrValue" );
      public void DelAbsOccurrenceEffAttrValue( int absOccurrenceEffId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelAbsOccurrenceEffAttrValue" );
      /// <summary>
      /// FixAbsOccurrence takes a versionId and UnfixAbsOccurrence below does not; both end at the
      /// helper, so no absolute occurrence is fixed or unfixed here.
      /// </summary>
      public void FixAbsOccurrence( int fixedContextId, int absOccurrenceId, int versionId ) =>
         Error.ThrowMethodNotSupported( "FixAbsOccurrence" );
      public void UnfixAbsOccurrence( int fixedContextId, int absOccurrenceId ) => Error.ThrowMethodNotSupported( "UnfixAbsOccurrence" );

      // Проверка одной версии по правилу: в сборке её никто не вызывает (версии объектов проверяет CheckObjectByEffRule).

      public int CheckVersionByEffRule( int versionId, int ruleId, int contextVersionId, object[] quickParamValues ) =>
         Error.ThrowMethodNotSupported( "CheckVersionByEffRule" );

      // Фиксированные контексты с типом структуры и фиксация вхождений: в сборке их никто не вызывает (связи фиксирует FixLink,
      // абсолютные связи — FixAbsLink).

      public int CreateFixedContext( int versionId, int structureTypeId, int effRuleId, int endVersionId ) =>
         Error.ThrowMethodNotSupported( "CreateFixedContext" );
      /// <summary>
      /// Takes the same four arguments as CreateFixedContext, with fixedContextId in front of them,
      /// and nothing is updated.
      /// </summary>
      public void UpdateFixedContext( int fixedContextId, int structureTypeId, int effRuleId, int endVersionId ) =>
         Error.ThrowMethodNotSupported( "UpdateFixedContext" );
      /// <summary>
      /// FixOccurrence and UnfixOccurrence differ from FixLink and UnfixLink in the fixed-context
      /// part, which pass their arguments to the database; these two stop at the helper, and
      /// UnfixOccurrence takes no versionId.
      /// </summary>
      public void FixOccurrence( int fixedContextId, int occurrenceId, int versionId ) => Error.ThrowMethodNotSupported( "FixOccurrence" );
      public void UnfixOccurrence( int fixedContextId, int occurrenceId ) => Error.ThrowMethodNotSupported( "UnfixOccurrence" );

      // ii-варианты: их никто не вызывает, смысл rootVersionId код не показывает.

      public int iiAddVersionEff( int versionId, int rootVersionId, int effTypeId ) => Error.ThrowMethodNotSupported( "iiAddVersionEff" );
      /// <summary>
      /// rootVersionId appears in every ii member, placed after the ids it goes with, and as
      /// elsewhere the helper gets only the name.
      /// </summary>
      public void iiDelVersionFromEff( int versionId, int rootVersionId, int effId ) =>
         Error.ThrowMethodNotSupported( "iiDelVersionFromEff" );
      /// <summary>
      /// Takes contextVersionId like SetOccurrenceEffContext and adds rootVersionId after it.
      /// </summary>
      public void iiSetVersionEffContext( int versionEffId, int contextVersionId, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiSetVersionEffContext" );
      public void iiSetVersionEffAttrValue( int versionEffId, string attrName, string attrValue, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiSetVersionEffAttrValue" );
      /// <summary>
      /// The literal matches the member name including the ii prefix, as in the other ii members.
      /// </summary>
      public void iiDelVersionEffAttrValue( int versionEffId, string attrName, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiDelVersionEffAttrValue" );
   }
}

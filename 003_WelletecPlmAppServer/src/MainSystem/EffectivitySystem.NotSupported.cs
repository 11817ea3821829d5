using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   internal partial class EffectivitySystem
   {
      // Структуры версий и их состояния: типы структур не хранятся (ConfigEffectivity не поддерживает NewObjectStructureType).

      public TableResult GetStructures() => Error.ThrowMethodNotSupported( "GetStructures" );
      public int AddVersionStructure( int versionId, int structureTypeId ) => Error.ThrowMethodNotSupported( "AddVersionStructure" );
      public void DelVersionStructure( int structureId ) => Error.ThrowMethodNotSupported( "DelVersionStructure" );
      public TableResult GetVersionStructures( int versionId ) => Error.ThrowMethodNotSupported( "GetVersionStructures" );
      public TableResult GetVersionStructure( int versionId, int structureTypeId ) =>
         Error.ThrowMethodNotSupported( "GetVersionStructure" );
      public TableResult GetEffectiveStructure( int versionId, int structureTypeId, int ruleId, int contextVersionId, int[] occurrenceIds, object[] quickParamValues, int fixedContextId ) =>
         Error.ThrowMethodNotSupported( "GetEffectiveStructure" );
      public void SetVersionStructureState( int versionStructureId, string stateName ) =>
         Error.ThrowMethodNotSupported( "SetVersionStructureState" );
      public TableResult GetVersionStructureNextStates( int versionStructureId ) =>
         Error.ThrowMethodNotSupported( "GetVersionStructureNextStates" );

      // Вхождения и их эффективности принадлежат структурам, которые не хранятся.

      public int AddOccurrence( int structureId, int versionId, int linkTypeId, double minQuantity, double maxQuantity, string unitId ) =>
         Error.ThrowMethodNotSupported( "AddOccurrence" );
      public void UpdOccurrence( int occurrenceId, double minQuantity, double maxQuantity, string unitId ) =>
         Error.ThrowMethodNotSupported( "UpdOccurrence" );
      public void DelOccurrence( int occurrenceId ) => Error.ThrowMethodNotSupported( "DelOccurrence" );
      public void SetOccurrenceAttrValue( int occurrenceId, string attrName, object attrValue, string unitId ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceAttrValue" );
      public void DelOccurrenceAttrValue( int occurrenceId, string attrName ) => Error.ThrowMethodNotSupported( "DelOccurrenceAttrValue" );
      public TableResult GetOccurrenceAttrValues( int occurrenceId ) => Error.ThrowMethodNotSupported( "GetOccurrenceAttrValues" );
      public TableResult GetOccurrenceImageAttrValue( int occurrenceId, string attrName ) =>
         Error.ThrowMethodNotSupported( "GetOccurrenceImageAttrValue" );
      public int AddOccurrenceEff( int occurrenceId, int effTypeId, int versionId ) => Error.ThrowMethodNotSupported( "AddOccurrenceEff" );
      public void SetOccurrenceEffContext( int occurrenceEffId, int contextVersionId ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceEffContext" );
      public void DelOccurrenceEff( int occurrenceEffId ) => Error.ThrowMethodNotSupported( "DelOccurrenceEff" );
      public TableResult GetOccurrenceEff( int occurrenceId ) => Error.ThrowMethodNotSupported( "GetOccurrenceEff" );
      public void SetOccurrenceEffAttrValue( int occurrenceEffId, string attrName, string attrValue ) =>
         Error.ThrowMethodNotSupported( "SetOccurrenceEffAttrValue" );
      public void DelOccurrenceEffAttrValue( int occurrenceEffId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelOccurrenceEffAttrValue" );
      public TableResult GetOccurrenceEffAttrValues( int occurrenceId, int versionId ) =>
         Error.ThrowMethodNotSupported( "GetOccurrenceEffAttrValues" );

      // Абсолютные вхождения: их данные не хранятся.

      public int AddAbsOccurrence( int versionStructureId, int occurrenceId, int[] ids ) =>
         Error.ThrowMethodNotSupported( "AddAbsOccurrence" );
      public void DelAbsOccurrence( int absOccurrenceId ) => Error.ThrowMethodNotSupported( "DelAbsOccurrence" );
      public TableResult GetAbsOccurrences( int occurrenceId ) => Error.ThrowMethodNotSupported( "GetAbsOccurrences" );
      public void SetAbsOccurrenceAttrValue( int absOccurrenceId, string attrName, object attrValue, string unitId ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceAttrValue" );
      public void DelAbsOccurrenceAttrValue( int absOccurrenceId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelAbsOccurrenceAttrValue" );
      public TableResult GetAbsOccurrenceAttrValues( int absOccurrenceId ) => Error.ThrowMethodNotSupported( "GetAbsOccurrenceAttrValues" );
      public TableResult GetAbsOccurrenceImageAttrValue( int absOccurrenceId, string attrName ) =>
         Error.ThrowMethodNotSupported( "GetAbsOccurrenceImageAttrValue" );
      public int AddAbsOccurrenceEff( int absOccurrenceId, int effTypeId, int versionId ) =>
         Error.ThrowMethodNotSupported( "AddAbsOccurrenceEff" );
      public void SetAbsOccurrenceEffContext( int absOccurrenceEffId, int contextVersionId ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceEffContext" );
      public void DelAbsOccurrenceEff( int absOccurrenceEffId ) => Error.ThrowMethodNotSupported( "DelAbsOccurrenceEff" );
      public TableResult GetAbsOccurrenceEff( int absOccurrenceId ) => Error.ThrowMethodNotSupported( "GetAbsOccurrenceEff" );
      public void SetAbsOccurrenceEffAttrValue( int absOccurrenceEffId, string attrName, string attrValue ) =>
         Error.ThrowMethodNotSupported( "SetAbsOccurrenceEffAttrValue" );
      public void DelAbsOccurrenceEffAttrValue( int absOccurrenceEffId, string attrName ) =>
         Error.ThrowMethodNotSupported( "DelAbsOccurrenceEffAttrValue" );
      public TableResult GetAbsOccurrenceEffAttrValues( int absOccurrenceId, int versionId ) =>
         Error.ThrowMethodNotSupported( "GetAbsOccurrenceEffAttrValues" );
      public void FixAbsOccurrence( int fixedContextId, int absOccurrenceId, int versionId ) =>
         Error.ThrowMethodNotSupported( "FixAbsOccurrence" );
      public void UnfixAbsOccurrence( int fixedContextId, int absOccurrenceId ) => Error.ThrowMethodNotSupported( "UnfixAbsOccurrence" );

      // Абсолютные связи: их данные не хранятся (ObjectInfo тоже не поддерживает абсолютные связи).

      public int AddAbsLink( int[] path ) => Error.ThrowMethodNotSupported( "AddAbsLink" );
      public void DelAbsLink( int absLinkId ) => Error.ThrowMethodNotSupported( "DelAbsLink" );
      public TableResult GetAbsLinks( int linkId ) => Error.ThrowMethodNotSupported( "GetAbsLinks" );
      public int AddAbsLinkEffectivity( int absLinkId, int effectivityTypeId, int versionId ) =>
         Error.ThrowMethodNotSupported( "AddAbsLinkEffectivity" );
      public void SetAbsLinkEffectivityFinalProduct( int absLinkEffectivityId, int versionId ) =>
         Error.ThrowMethodNotSupported( "SetAbsLinkEffectivityFinalProduct" );
      public void DelAbsLinkEffectivity( int absLinkEffectivityId ) => Error.ThrowMethodNotSupported( "DelAbsLinkEffectivity" );
      public TableResult GetAbsLinkVersionEffectivity( int absLinkId, int versionId ) =>
         Error.ThrowMethodNotSupported( "GetAbsLinkVersionEffectivity" );
      public void SetAbsLinkEffectivityAttributeValue( int absLinkEffectivityId, string attributeName, string attributeValue ) =>
         Error.ThrowMethodNotSupported( "SetAbsLinkEffectivityAttributeValue" );
      public void DelAbsLinkEffectivityAttributeValue( int absLinkEffectivityId, string attributeName ) =>
         Error.ThrowMethodNotSupported( "DelAbsLinkEffectivityAttributeValue" );
      public TableResult GetAbsLinkEffectivityAttributeValues( int absLinkId, int versionId ) =>
         Error.ThrowMethodNotSupported( "GetAbsLinkEffectivityAttributeValues" );
      public void SetAbsLinkAttributeValue( int absLinkId, string attributeName, object attributeValue, string unitId ) =>
         Error.ThrowMethodNotSupported( "SetAbsLinkAttributeValue" );
      public void DelAbsLinkAttributeValue( int absLinkId, string attributeName ) =>
         Error.ThrowMethodNotSupported( "DelAbsLinkAttributeValue" );
      public TableResult GetAbsLinkAttributeValues( int absLinkId ) => Error.ThrowMethodNotSupported( "GetAbsLinkAttributeValues" );
      public TableResult GetAbsLinkImageAttributeValue( int absLinkId, string attributeName ) =>
         Error.ThrowMethodNotSupported( "GetAbsLinkImageAttributeValue" );
      public void FixAbsLink( int fixedContextId, int absLinkId, int versionId ) => Error.ThrowMethodNotSupported( "FixAbsLink" );
      public void UnfixAbsLink( int fixedContextId, int absLinkId ) => Error.ThrowMethodNotSupported( "UnfixAbsLink" );

      // Вычисление правил (проверка объекта, динамическое дерево): механизма правил (Rule, QuickParameters) нет в репозитории, смысл правила код не показывает.

      public int CheckVersionByEffRule( int versionId, int ruleId, int contextVersionId, object[] quickParamValues ) =>
         Error.ThrowMethodNotSupported( "CheckVersionByEffRule" );
      public TableResult CheckObjectByEffRule( string typeName, string product, int ruleId, int contextVersionId, object[] quickParamValues ) =>
         Error.ThrowMethodNotSupported( "CheckObjectByEffRule" );
      public TableResult CheckObjectByEffRuleWithRootVersion( string typeName, string product, int ruleId, int contextVersionId, object[] quickParamValues, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "CheckObjectByEffRuleWithRootVersion" );
      public TableResult GetDynamicTree( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, bool needAttributes, bool onlyPassedVersions, int mode, int options ) =>
         Error.ThrowMethodNotSupported( "GetDynamicTree" );
      public TableResult GetDynamicLinkedObjects( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, int mode, int options ) =>
         Error.ThrowMethodNotSupported( "GetDynamicLinkedObjects" );
      public TableResult GetDynamicTree( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, bool needAttributes, bool onlyPassedVersions, int objectConfigurationOutputMode ) =>
         Error.ThrowMethodNotSupported( "GetDynamicTree" );
      public TableResult GetDynamicLinkedObjects( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, int objectConfigurationOutputMode ) =>
         Error.ThrowMethodNotSupported( "GetDynamicLinkedObjects" );
      public TableResult GetDynamicFullTree( int versionId, int versionConfId, int ruleId, int finalProductId, object[] quickParamValues, string linkTypes, bool exactStructure, bool includeRootRow, bool onlyPassedVersions, int objectConfigurationOutputMode ) =>
         Error.ThrowMethodNotSupported( "GetDynamicFullTree" );

      // Фиксированные контексты с типом структуры и фиксация вхождений и абсолютных связей: структуры и абсолютные связи не хранятся.

      public int CreateFixedContext( int versionId, int structureTypeId, int effRuleId, int endVersionId ) =>
         Error.ThrowMethodNotSupported( "CreateFixedContext" );
      public void UpdateFixedContext( int fixedContextId, int structureTypeId, int effRuleId, int endVersionId ) =>
         Error.ThrowMethodNotSupported( "UpdateFixedContext" );
      public void FixOccurrence( int fixedContextId, int occurrenceId, int versionId ) => Error.ThrowMethodNotSupported( "FixOccurrence" );
      public void UnfixOccurrence( int fixedContextId, int occurrenceId ) => Error.ThrowMethodNotSupported( "UnfixOccurrence" );

      // ii-варианты: их никто не вызывает, смысл rootVersionId код не показывает.

      public int iiAddVersionEff( int versionId, int rootVersionId, int effTypeId ) => Error.ThrowMethodNotSupported( "iiAddVersionEff" );
      public void iiDelVersionFromEff( int versionId, int rootVersionId, int effId ) =>
         Error.ThrowMethodNotSupported( "iiDelVersionFromEff" );
      public void iiSetVersionEffContext( int versionEffId, int contextVersionId, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiSetVersionEffContext" );
      public void iiSetVersionEffAttrValue( int versionEffId, string attrName, string attrValue, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiSetVersionEffAttrValue" );
      public void iiDelVersionEffAttrValue( int versionEffId, string attrName, int rootVersionId ) =>
         Error.ThrowMethodNotSupported( "iiDelVersionEffAttrValue" );
   }
}

/*
 * Exposes version structures, occurrences, absolute links and rule evaluation, mostly by handing
 * the arguments straight to a DbLoodsmanSession procedure, with MethodResult shaping each table
 * read. Occurrence methods reuse the link and absolute-link methods, passing the occurrence id
 * where a link id is expected. Two private helpers turn client arguments into the text the
 * procedures take: Path joins an id path with commas and Quick writes quick-parameter values as
 * JSON, both treating null as empty. Several overloads accept mode, options, needAttributes or
 * output-mode arguments and drop them before the call. GetDynamicFullTree is the one method that
 * needs two calls in a fixed order.
 */
using System.Globalization;
using System.Text.Json;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.MainSystem.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Структуры версий и вычисление правил (Database/versions_structures.sql). Типы структур не хранятся: базовая структура
   /// версии (тип 0, её идентификатор — идентификатор версии) состоит из связей версии с дочерними, вхождение — это связь (их
   /// идентификаторы совпадают); абсолютная связь (абсолютное вхождение) — связь на своём месте в структуре, путь связей от
   /// корневой версии. Динамические деревья отбирают на каждой связи версии связанного объекта, прошедшие правило, или
   /// зафиксированную, или связанную версию.
   /// </summary>
   internal partial class EffectivitySystem
   {
      /// <summary>
      /// Joins the ids with commas and no spaces, so [5, 12, 40] gives "5,12,40"; null is replaced
      /// by an empty array because string.Join throws on a null array.
      /// </summary>
      private static string Path( int[] path ) => string.Join( ",", path ?? [] );

      /// <summary>
      /// Writes the values as a JSON array with System.Text.Json, so [3, "A"] gives [3,"A"]; null
      /// is replaced by an empty array so it serializes as [] rather than the JSON literal null.
      /// </summary>
      private static string Quick( object[] quickParamValues ) => JsonSerializer.Serialize( quickParamValues ?? [] );

      // Структуры и вхождения

      public TableResult GetStructures() =>
         MethodResultSerializer.SerializeTable( new DataTableBuilder( b => b.Integer( "_ID" ).String( "_NAME" ).Integer( "_ID_DEFAULT_STATE" ).String( "_DEFAULT_STATE" ) ) );

      public TableResult GetVersionStructures( int versionId ) => DbLoodsmanSession.PROC_GetVersionStructures( db, versionId, MethodResult );

      /// <summary>
      /// Only structure type 0, the base structure, is accepted, and then the version id alone
      /// selects it; any other type id goes to Error.ThrowInvalidArgument with the parameter's name
      /// and no query runs.
      /// </summary>
      public TableResult GetVersionStructure( int versionId, int structureTypeId ) =>
         structureTypeId == 0 ? DbLoodsmanSession.PROC_GetVersionStructure( db, versionId, MethodResult ) : Error.ThrowInvalidArgument( nameof( structureTypeId ) );

      public TableResult GetVersionStructureNextStates( int versionStructureId ) =>
         DbLoodsmanSession.PROC_GetStructureNextStates( db, versionStructureId, MethodResult );

      /// <summary>
      /// The occurrence id fills the link slot and 0 fills the absolute-link slot;
      /// GetAbsOccurrenceEff passes the reverse pair to the same procedure, so exactly one of the
      /// two ids is non-zero.
      /// </summary>
      public TableResult GetOccurrenceEff( int occurrenceId ) => DbLoodsmanSession.PROC_GetPlaceEffs( db, occurrenceId, 0, MethodResult );

      /// <summary>
      /// Reuses the link effectivity read from the other part of this class; the occurrence id is
      /// used as the link id.
      /// </summary>
      public TableResult GetOccurrenceEffAttrValues( int occurrenceId, int versionId ) => GetLinkEffectivityAttributeValues( occurrenceId, versionId );

      public TableResult GetOccurrenceAttrValues( int occurrenceId ) => DbLoodsmanSession.PROC_GetLinkAttributes( db, occurrenceId, true, MethodResult );

      public TableResult GetOccurrenceImageAttrValue( int occurrenceId, string attrName ) =>
         DbLoodsmanSession.PROC_GetAttrContent( db, null, null, null, 0, attrName, occurrenceId, MethodResult );

      /// <summary>
      /// An occurrence's absolute occurrences are the absolute links of the link that has the same
      /// id.
      /// </summary>
      public TableResult GetAbsOccurrences( int occurrenceId ) => GetAbsLinks( occurrenceId );

      public TableResult GetAbsOccurrenceEff( int absOccurrenceId ) => DbLoodsmanSession.PROC_GetPlaceEffs( db, 0, absOccurrenceId, MethodResult );

      public TableResult GetAbsOccurrenceEffAttrValues( int absOccurrenceId, int versionId ) =>
         GetAbsLinkEffectivityAttributeValues( absOccurrenceId, versionId );

      public TableResult GetAbsOccurrenceAttrValues( int absOccurrenceId ) => GetAbsLinkAttributeValues( absOccurrenceId );

      /// <summary>
      /// Forwards to the absolute-link image read, which passes the attribute name to the same
      /// procedure that GetAbsLinkAttributeValues calls with null.
      /// </summary>
      public TableResult GetAbsOccurrenceImageAttrValue( int absOccurrenceId, string attrName ) => GetAbsLinkImageAttributeValue( absOccurrenceId, attrName );

      // Абсолютные связи

      public int AddAbsLink( int[] path ) =>
         path is { Length: > 0 } ? DbLoodsmanSession.PROC_AddAbsLink( db, Path( path ) ) : Error.ThrowInvalidAbsLinkPath();

      public void DelAbsLink( int absLinkId ) => DbLoodsmanSession.PROC_DelAbsLink( db, absLinkId );

      public TableResult GetAbsLinks( int linkId ) => DbLoodsmanSession.PROC_GetAbsLinks( db, linkId, MethodResult );

      /// <summary>
      /// The returned id is the absolute-link effectivity record that the final-product, attribute
      /// and delete methods below take.
      /// </summary>
      public int AddAbsLinkEffectivity( int absLinkId, int effectivityTypeId, int versionId ) =>
         DbLoodsmanSession.PROC_AddAbsLinkEff( db, absLinkId, effectivityTypeId, versionId );

      /// <summary>
      /// Uses the same procedure as SetVersionEffContext and SetLinkEffectivityFinalProduct,
      /// because version, link and absolute-link effectivities are all addressed by a single
      /// effectivity id.
      /// </summary>
      public void SetAbsLinkEffectivityFinalProduct( int absLinkEffectivityId, int versionId ) =>
         DbLoodsmanSession.PROC_SetEffFinalProduct( db, absLinkEffectivityId, versionId );

      public void DelAbsLinkEffectivity( int absLinkEffectivityId ) => DbLoodsmanSession.PROC_DelAbsLinkEff( db, absLinkEffectivityId );

      public TableResult GetAbsLinkVersionEffectivity( int absLinkId, int versionId ) =>
         DbLoodsmanSession.PROC_GetAbsLinkEffs( db, absLinkId, versionId, MethodResult );

      /// <summary>
      /// The attribute set and delete calls share their procedures with the version and link
      /// effectivity methods and need only the effectivity id and attribute name.
      /// </summary>
      public void SetAbsLinkEffectivityAttributeValue( int absLinkEffectivityId, string attributeName, string attributeValue ) =>
         DbLoodsmanSession.PROC_SetEffAttrValue( db, absLinkEffectivityId, attributeName, attributeValue );

      public void DelAbsLinkEffectivityAttributeValue( int absLinkEffectivityId, string attributeName ) =>
         DbLoodsmanSession.PROC_DelEffAttrValue( db, absLinkEffectivityId, attributeName );

      public TableResult GetAbsLinkEffectivityAttributeValues( int absLinkId, int versionId ) =>
         DbLoodsmanSession.PROC_GetAbsLinkEffAttrValues( db, absLinkId, versionId, MethodResult );

      /// <summary>
      /// A byte array is sent as the binary argument with null text. Any other value is converted
      /// with the invariant culture, so 1.5 is sent as "1.5" whatever the server locale. The last
      /// flag is false here, while DelAbsLinkAttributeValue passes true with every value null.
      /// </summary>
      public void SetAbsLinkAttributeValue( int absLinkId, string attributeName, object attributeValue, string unitId ) =>
         DbLoodsmanSession.PROC_SetAbsLinkAttrValue( db, absLinkId, attributeName, attributeValue is byte[] ? null : Convert.ToString( attributeValue, CultureInfo.InvariantCulture ),
            attributeValue as byte[], unitId, false );

      public void DelAbsLinkAttributeValue( int absLinkId, string attributeName ) =>
         DbLoodsmanSession.PROC_SetAbsLinkAttrValue( db, absLinkId, attributeName, null, null, null, true );

      /// <summary>
      /// Passes null for the attribute name, where GetAbsLinkImageAttributeValue passes a name to
      /// the same procedure.
      /// </summary>
      public TableResult GetAbsLinkAttributeValues( int absLinkId ) => DbLoodsmanSession.PROC_GetAbsLinkAttrValues( db, absLinkId, null, MethodResult );

      public TableResult GetAbsLinkImageAttributeValue( int absLinkId, string attributeName ) =>
         DbLoodsmanSession.PROC_GetAbsLinkAttrValues( db, absLinkId, attributeName, MethodResult );

      /// <summary>
      /// The fixed version is stored per fixed context and absolute link; UnfixAbsLink needs the
      /// same pair and no version.
      /// </summary>
      public void FixAbsLink( int fixedContextId, int absLinkId, int versionId ) => DbLoodsmanSession.PROC_FixAbsLink( db, fixedContextId, absLinkId, versionId );

      public void UnfixAbsLink( int fixedContextId, int absLinkId ) => DbLoodsmanSession.PROC_UnfixAbsLink( db, fixedContextId, absLinkId );

      // Вычисление правил: проверка объекта и динамические деревья (mode, options, needAttributes и режим вывода объектов
      // конфигурации ничего не меняют: объекты конфигурации не хранятся).

      public TableResult CheckObjectByEffRule( string typeName, string product, int ruleId, int contextVersionId, object[] quickParamValues ) =>
         CheckObjectByEffRuleWithRootVersion( typeName, product, ruleId, contextVersionId, quickParamValues, 0 );

      /// <summary>
      /// CheckObjectByEffRule calls this with root version 0. The quick values reach the procedure
      /// as one JSON string.
      /// </summary>
      public TableResult CheckObjectByEffRuleWithRootVersion( string typeName, string product, int ruleId, int contextVersionId, object[] quickParamValues, int rootVersionId ) =>
         DbLoodsmanSession.PROC_CheckObjectByEffRule( db, typeName, product, ruleId, contextVersionId, Quick( quickParamValues ), rootVersionId, MethodResult );

      /// <summary>
      /// mode, options and needAttributes are accepted but not forwarded, so any values give the
      /// same tree. The path and quick values go as text through Path and Quick.
      /// </summary>
      public TableResult GetDynamicTree( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, bool needAttributes, bool onlyPassedVersions, int mode, int options ) =>
         DbLoodsmanSession.PROC_GetDynamicTree( db, versionId, ruleId, finalProductId, Path( path ), Quick( quickParamValues ), fixedContextId,
            verticalDownLinkTypes, verticalUpLinkTypes, horizontalLinkTypes, exactStructure, onlyPassedVersions, MethodResult );

      /// <summary>
      /// objectConfigurationOutputMode is dropped, and mode and options are passed as 0. The
      /// overload above ignores them, so both overloads return the same result.
      /// </summary>
      public TableResult GetDynamicTree( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, bool needAttributes, bool onlyPassedVersions, int objectConfigurationOutputMode ) =>
         GetDynamicTree( versionId, ruleId, finalProductId, path, quickParamValues, fixedContextId, verticalDownLinkTypes, verticalUpLinkTypes,
            horizontalLinkTypes, exactStructure, needAttributes, onlyPassedVersions, 0, 0 );

      /// <summary>
      /// mode and options are accepted but not forwarded to the procedure.
      /// </summary>
      public TableResult GetDynamicLinkedObjects( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, int mode, int options ) =>
         DbLoodsmanSession.PROC_GetDynamicLinkedObjects( db, versionId, ruleId, finalProductId, Path( path ), Quick( quickParamValues ), fixedContextId,
            verticalDownLinkTypes, verticalUpLinkTypes, horizontalLinkTypes, exactStructure, MethodResult );

      /// <summary>
      /// objectConfigurationOutputMode is dropped, and the call goes to the overload above with
      /// mode and options set to 0.
      /// </summary>
      public TableResult GetDynamicLinkedObjects( int versionId, int ruleId, int finalProductId, int[] path, object[] quickParamValues, int fixedContextId, string verticalDownLinkTypes, string verticalUpLinkTypes, string horizontalLinkTypes, bool exactStructure, int objectConfigurationOutputMode ) =>
         GetDynamicLinkedObjects( versionId, ruleId, finalProductId, path, quickParamValues, fixedContextId, verticalDownLinkTypes, verticalUpLinkTypes,
            horizontalLinkTypes, exactStructure, 0, 0 );

      public TableResult GetDynamicFullTree( int versionId, int versionConfId, int ruleId, int finalProductId, object[] quickParamValues, string linkTypes, bool exactStructure, bool includeRootRow, bool onlyPassedVersions, int objectConfigurationOutputMode )
      {
         // Any positive configuration version id goes to
         // Error.ThrowCannotFindConfVersionOrNoRights before the database is touched; only 0 or a
         // negative id reaches the tree calls.
         if( versionConfId > 0 )
            return Error.ThrowCannotFindConfVersionOrNoRights( versionConfId );
         // The root must be stored first: the next call receives only the link types,
         // exactStructure and LockId, and reads the tree from the root set here.
         // objectConfigurationOutputMode is never used.
         DbLoodsmanSession.PROC_SetDynamicTreeRoot( db, versionId, ruleId, finalProductId, Quick( quickParamValues ), includeRootRow, onlyPassedVersions );
         return DbLoodsmanSession.PROC_GetDynamicTreeThrough( db, exactStructure, linkTypes, false, 0, LockId, MethodResult );
      }
   }
}

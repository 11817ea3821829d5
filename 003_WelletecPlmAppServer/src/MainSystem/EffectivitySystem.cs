/*
 * Handles effectivity types, version effectivities and link effectivities, mostly by passing each
 * call to a DbLoodsmanSession procedure, with MethodResult shaping table reads. AddVersionEff is
 * the one method with extra work: after the add it may write an audit record. The version and link
 * methods share the procedures that set the context, set an attribute and delete an attribute, all
 * keyed by the effectivity id that the add methods return.
 */
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Эффективности (применимость) версий и связей, значения атрибутов эффективностей и правила эффективности как данные
   /// (их компоненты, область типов и параметры). Эффективность версии и эффективность связи — одна запись: её
   /// идентификатор принимают установка контекста (конечного изделия) и значения атрибутов.
   /// </summary>
   internal partial class EffectivitySystem : ServiceComponentBase, IEffectivityContract
   {
      public EffectivitySystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      // Типы эффективностей и их атрибуты

      public TableResult GetEffs() => DbLoodsmanSession.MD_GetEffs( db, MethodResult );

      public TableResult GetEffTypeAttributes( int effTypeId ) =>
         DbLoodsmanSession.PROC_GetEffTypeAttributes<TableResult>( db, effTypeId, MethodResult );

      /// <summary>
      /// Effectivity type 0 is passed to read the attributes of all types in one call, where
      /// GetEffTypeAttributes passes a single type id.
      /// </summary>
      public TableResult GetAllEffTypesAttributes() => DbLoodsmanSession.PROC_GetEffTypeAttributes<TableResult>( db, 0, MethodResult );

      public TableResult GetTypeStateEffAccess( int typeId, int stateId ) =>
         DbLoodsmanSession.PROC_GetTypeStateEffAccess<TableResult>( db, typeId, stateId, MethodResult );

      // Эффективности версий

      public int AddVersionEff( int versionId, int effTypeId )
      {
         // The add runs first, so the audit packet can carry the new id and be marked successful.
         var id = DbLoodsmanSession.PROC_AddVersionEff( db, versionId, effTypeId );
         // When the effectivity tag is enabled, the whole effectivity type list is read again to
         // find the type's name. The name is null if no type has effTypeId, and SingleOrDefault
         // throws if two types share it.
         if ( Auditor.IsTagEnabled( Auditor.EffectivityTag ) )
            Auditor.Effectivity( new EffectivityAccessPacket( db.DatabaseName, db.UserCredential.Username )
            {
               Access = EntityAccessType.Create, IdEff = id, Successful = true, Versions = [Auditor.ResolveVersion( db, versionId )],
               TypeEff = DbLoodsmanSession.MD_GetEffs( db, Result.List<DtoMD_GetEffs> ).SingleOrDefault( x => x._EFF_ID == effTypeId )?._EFF_NAME
            } );
         return id;
      }

      /// <summary>
      /// Attaches the version to an existing effectivity instead of creating one, and unlike
      /// AddVersionEff it writes no audit record.
      /// </summary>
      public int AddVersionToEff( int versionId, int effId ) => DbLoodsmanSession.PROC_AddVersionToEff( db, versionId, effId );

      public void DelVersionEff( int versionId, int effId ) => DbLoodsmanSession.PROC_DelVersionEff( db, versionId, effId );

      public TableResult GetVersionEff( int versionId ) => DbLoodsmanSession.PROC_GetVersionEff<TableResult>( db, versionId, MethodResult );

      public TableResult GetEffVersions( int effId ) => DbLoodsmanSession.PROC_GetEffVersions<TableResult>( db, effId, MethodResult );

      /// <summary>
      /// The context version is stored as the effectivity's final product, through the same
      /// procedure that link and absolute-link effectivities use.
      /// </summary>
      public void SetVersionEffContext( int versionEffId, int contextVersionId ) =>
         DbLoodsmanSession.PROC_SetEffFinalProduct( db, versionEffId, contextVersionId );

      public void SetVersionEffAttrValue( int versionEffId, string attrName, string attrValue ) =>
         DbLoodsmanSession.PROC_SetEffAttrValue( db, versionEffId, attrName, attrValue );

      public void DelVersionEffAttrValue( int versionEffId, string attrName ) => DbLoodsmanSession.PROC_DelEffAttrValue( db, versionEffId, attrName );

      /// <summary>
      /// Passes 0 in the link slot to read the version's own effectivity attributes;
      /// GetLinkEffectivityAttributeValues passes a link id there.
      /// </summary>
      public TableResult GetVersionEffAttrValues( int versionId ) =>
         DbLoodsmanSession.PROC_GetEffAttrValues<TableResult>( db, versionId, 0, MethodResult );

      // Эффективности связей (связь, рассматриваемая от версии)

      public int AddLinkEffectivity( int linkId, int effectivityTypeId, int versionId ) =>
         DbLoodsmanSession.PROC_AddLinkEff( db, linkId, effectivityTypeId, versionId );

      public void SetLinkEffectivityFinalProduct( int linkEffectivityId, int versionId ) =>
         DbLoodsmanSession.PROC_SetEffFinalProduct( db, linkEffectivityId, versionId );

      public void DeleteLinkEffectivity( int linkEffectivityId ) => DbLoodsmanSession.PROC_DelLinkEff( db, linkEffectivityId );

      public TableResult GetLinkVersionEffectivities( int linkId, int versionId ) =>
         DbLoodsmanSession.PROC_GetLinkEffs<TableResult>( db, linkId, versionId, MethodResult );

      public void SetLinkEffectivityAttributeValue( int linkEffectivityId, string attributeName, string attributeValue ) =>
         DbLoodsmanSession.PROC_SetEffAttrValue( db, linkEffectivityId, attributeName, attributeValue );

      public void DeleteLinkEffectivityAttributeValue( int linkEffectivityId, string attributeName ) =>
         DbLoodsmanSession.PROC_DelEffAttrValue( db, linkEffectivityId, attributeName );

      /// <summary>
      /// The procedure takes the version before the link, the reverse of this method's parameter
      /// order.
      /// </summary>
      public TableResult GetLinkEffectivityAttributeValues( int linkId, int versionId ) =>
         DbLoodsmanSession.PROC_GetEffAttrValues<TableResult>( db, versionId, linkId, MethodResult );
   }
}

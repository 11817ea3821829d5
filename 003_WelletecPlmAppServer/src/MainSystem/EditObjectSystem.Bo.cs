using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.BoReference;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The business objects (objects of types integrated with the MDM catalogue): made from the description of a catalogue
   /// object (the XML of a preview, PreviewBoObjectResult) or from the catalogue object itself, updated from a description, and
   /// the attribute values taken from catalogue objects (with the binding rule and the location they came from). With them the
   /// helpers the first commit's parts (EditObjectSystem.cs, .2.cs, .4.cs, MainSystem.EditObjectSystem.EditObject.cs) call.
   /// </summary>
   internal partial class EditObjectSystem
   {
      #region Business objects

      private static readonly XmlSerializer PreviewSerializer = new( typeof( PreviewBoObjectResult ) );

      private static PreviewBoObjectResult ParsePreview( string description )
      {
         if ( string.IsNullOrWhiteSpace( description ) )
            return Error.CantParseBoObjectFromXml();
         try
         {
            using var reader = new StringReader( description );
            return (PreviewBoObjectResult)PreviewSerializer.Deserialize( reader );
         }
         catch ( InvalidOperationException e )
         {
            return Error.ThrowWrongBoObjectXmlFormat( e );
         }
      }

      /// <summary> A new object of the described catalogue object (with its linked objects and links); the version's id. </summary>
      public int NewBoObject( string newBoObject ) => CreateFromPreview( ParsePreview( newBoObject ), true );

      /// <summary>
      /// A new object of the catalogue object at the location (as BoReferenceSystem previews it); manyToOneProduct names the
      /// object of a type whose association is M:1; withLinks makes its linked objects and links too. The version's id.
      /// </summary>
      public int CreateBoObject( string type, string location, string manyToOneProduct, bool withLinks )
      {
         var preview = ParsePreview( BoReference.PreviewBoObjectFromPolynom( type, location ) );
         if ( MetaCache.TypeAssociations.GetTypeAssociation( type )?.AssociationType == AssociationTypeWithPolynomEnum.OneToMany
              && !string.IsNullOrEmpty( manyToOneProduct ) )
            preview.Product = manyToOneProduct;
         return CreateFromPreview( preview, withLinks );
      }

      /// <summary>
      /// The version of a described object: the one given (VersionId), else the version of its type that refers to its location,
      /// else a new object with its state, attribute values and reference; the linked objects with their links when asked.
      /// </summary>
      private int CreateFromPreview( PreviewBoObjectResult preview, bool withLinks )
      {
         if ( MetaCache.TypeAssociations.GetTypeAssociation( preview.Type )?.IsIntegrated != true )
            return Error.ThrowTypeHasNoPolynomIntegrationException( preview.Type );
         var id = preview.VersionIdSpecified && preview.VersionId > 0 ? preview.VersionId : BoVersionOf( preview.Type, preview.Location );
         if ( id == 0 )
         {
            id = NewObjectEx( preview.Type, preview.Product, preview.Version, preview.State, 0 );
            Reference( id, preview );
            SetBoAttributes( id, preview );
         }
         foreach ( var link in ( withLinks ? preview.Links : null ) ?? [] )
         {
            var child = CreateFromPreview( link.Object, true );
            var linkId = AddLink( id, child, link.LinkType, double.IsNaN( link.MinQuantity ) ? null : link.MinQuantity,
               double.IsNaN( link.MaxQuantity ) ? null : link.MaxQuantity, link.UnitId );
            foreach ( var attr in link.Attributes )
               UpLinkAttrValueForBoInternal( linkId, attr.Name, attr.Value, attr.UnitId, false, link.LinkType, attr.BindingRuleIdSpecified ? attr.BindingRuleId : 0,
                  attr.Location, 0, LockId );
         }
         return id;
      }

      /// <summary> The version refers to the described location by the described type binding rule (none given: the type's first). </summary>
      private void Reference( int versionId, PreviewBoObjectResult preview )
      {
         var rule = preview.TypeBindingRuleId != 0 ? preview.TypeBindingRuleId
            : MetaCache.TypeAssociations.GetTypeAssociation( preview.Type )?.TypeBindings?.OrderBy( b => b.Order ).FirstOrDefault()?.Id ?? 0;
         if ( !string.IsNullOrEmpty( preview.Location ) && rule != 0 )
            BoReference.ReferenceBOVersion( versionId, rule, preview.Location );
      }

      private int BoVersionOf( string type, string location ) =>
         string.IsNullOrEmpty( location ) ? 0
            : DbLoodsmanSession.PROC_GetBOVersions( db, type, location, Result.Table ).Rows.Cast<System.Data.DataRow>()
               .Select( r => Convert.ToInt32( r["_ID_VERSION"] ) ).FirstOrDefault();

      private void SetBoAttributes( int versionId, PreviewBoObjectResult preview )
      {
         foreach ( var attr in preview.Attributes ?? [] )
            UpAttrValueForBoInternal( null, null, null, versionId, attr.Name, attr.Value, attr.UnitId, false, attr.BindingRuleIdSpecified ? attr.BindingRuleId : 0,
               attr.Location, 0, LockId );
      }

      /// <summary>
      /// The version takes the described state and attribute values (and location); its product may not change (error 504).
      /// </summary>
      public void UpdateBoObject( string updatedBoObject, int versionId )
      {
         var preview = ParsePreview( updatedBoObject );
         var version = DbLoodsmanSession.DA_GetTypeProductVersion( db, versionId, Result.SingleOrDefault<DtoDA_GetTypeProductVersion> )
                       ?? Error.ThrowObjNotExists( versionId );
         if ( !string.IsNullOrEmpty( preview.Product ) && preview.Product != version._PRODUCT )
            Error.ThrowUpdatingOfKeyAttributeIsNotAcceptable( version._PRODUCT );
         if ( !string.IsNullOrEmpty( preview.State ) )
            UpdateStateOnObjectById( versionId, preview.State );
         Reference( versionId, preview );
         SetBoAttributes( versionId, preview );
      }

      public void UpAttrValueForBoById( int versionId, string attrName, object attrValue, string unitId, bool delete, int bindingRuleId, string location ) =>
         UpAttrValueForBoInternal( null, null, null, versionId, attrName, attrValue, unitId, delete, bindingRuleId, location, 1, LockId );

      public void UpLinkAttrValueForBo( int linkId, string attrName, object attrValue, string unitId, bool deleteAttr, string linkType, int bindingRuleId,
         string location ) =>
         UpLinkAttrValueForBoInternal( linkId, attrName, attrValue, unitId, deleteAttr, linkType, bindingRuleId, location, 1, LockId );

      /// <summary>
      /// The value of the version's attribute (the version by its id, or when it is 0 by type, product and version) with the
      /// catalogue object it came from (binding rule, location); delete removes both. checkRules and lockId are not used: the
      /// session's rights decide.
      /// </summary>
      private void UpAttrValueForBoInternal( string type, string product, string version, int versionId, string attrName, object value, string unitId,
         bool delete, int bindingRuleId, string location, int checkRules, int lockId )
      {
         var id = versionId != 0 ? versionId : VersionIdOf( type, product, version );
         SetValue( 0, id, attrName, value, unitId, delete );
         DbLoodsmanSession.PROC_SetAttrBo( db, 0, id, attrName, bindingRuleId, location, delete );
      }

      /// <summary> As UpAttrValueForBoInternal for a link's attribute; the link id names the link, linkType is not used. </summary>
      private void UpLinkAttrValueForBoInternal( int linkId, string attrName, object value, string unitId, bool delete, string linkType, int bindingRuleId,
         string location, int checkRules, int lockId )
      {
         SetValue( 1, linkId, attrName, value, unitId, delete );
         DbLoodsmanSession.PROC_SetAttrBo( db, 1, linkId, attrName, bindingRuleId, location, delete );
      }

      /// <summary> Rows of UpdateAttributeValuesForBo: version id, attribute name, value, unit, binding rule id, location. </summary>
      private static (int VersionId, string Name, object Value, string UnitId, int RuleId, string Location) ParseAttributeValueRow( object row )
      {
         try
         {
            return (Convert.ToInt32( Field( row, 0 ) ), Text( Field( row, 1 ) ), Field( row, 2 ), Text( Field( row, 3 ) ),
               Convert.ToInt32( Field( row, 4 ) ?? 0 ), Text( Field( row, 5 ) ));
         }
         catch ( Exception e ) when ( e is not PdmException )
         {
            return Error.ThrowInvalidArgument();
         }
      }

      /// <summary> Rows of UpdateLinkAttributeValuesForBo: link id, attribute name, value, unit, binding rule id, location. </summary>
      private static (int LinkId, string Name, object Value, string UnitId, int RuleId, string Location) ParseLinkAttributeValueRow( object row ) =>
         ParseAttributeValueRow( row );

      #endregion

      #region Helpers of the first commit's parts

      /// <summary> Editing takes a session in a work project (edit mode, error 100) unless the base mode is allowed. </summary>
      private void CheckEditMode( bool allowBaseMode = false )
      {
         if ( LockId == 0 && !allowBaseMode )
            Error.ThrowOnlyChangeMode();
      }

      /// <summary> The suffix a file name takes in a new version: the time of the version and, from 1, a counter. </summary>
      private static string GetSuffix( DateTime timestamp, int counter ) =>
         "_" + timestamp.ToString( "yyyyMMddHHmmss", CultureInfo.InvariantCulture ) + ( counter > 0 ? "_" + counter : "" );

      /// <summary> A unit without a unit system of its own (the base unit of the quantity). </summary>
      private const int BASIC_UNIT_SYSTEM_ID = 0;

      /// <summary> Units by integer id: the MDM classifier names its units by guid, so no integer id names one (no conversion applies). </summary>
      private static class UnitCache
      {
         public static Unit GetUnit( int unitId ) => null;
      }

      /// <summary> An attribute value of a link entry in its base unit, as the effectivity audit keys it. </summary>
      internal sealed record AttributeKey( int AttributeId, int AttributeTypeId, double? Value, string StringValue, bool? LogicValue, int UnitId );

      /// <summary> The audit record of a link made, changed or refused (the link's versions when it exists, else the versions given). </summary>
      private void AuditLink( DbSession db, int linkId, AuditVersionInfo version, AuditVersionInfo source, AuditVersionInfo parent, int parentLinkId,
         AuditLinkInfo link, AuditVersionInfo target, object effectivity, string name, int lockId, EntityAccessType typeAccess, string message,
         int targetLinkId = 0 ) =>
         WriteLinkAudit( db, targetLinkId, linkId, parentLinkId, name, lockId, typeAccess, message );

      private void AuditLink( DbSession db, int auditingObjectVersionId, int? parentId, object auditLinkTypeAttribute, object sourceTargetProperties,
         int sourceVersionId, AuditVersionInfo sourceVersionInfo, AuditLinkInfo sourceLinkInfo, AuditVersionInfo targetVersionInfo, string linkName,
         int lockId, EntityAccessType typeAccess, string message, int targetLinkId = 0 ) =>
         WriteLinkAudit( db, targetLinkId, auditingObjectVersionId, sourceVersionId, linkName, lockId, typeAccess, message );

      private static void WriteLinkAudit( DbSession db, int linkId, int parentId, int childId, string linkType, int lockId, EntityAccessType access, string message )
      {
         if ( !Auditor.IsObjectAccessAuditEnabled )
            return;
         VersionSpecification Version( int id ) =>
            DbLoodsmanSession.DA_GetTypeProductVersion( db, id, Result.SingleOrDefault<DtoDA_GetTypeProductVersion> ) is { } v
               ? new VersionSpecification( id, v._TYPE, v._PRODUCT, v._VERSION ) : new VersionSpecification( id );
         var ends = linkId == 0 ? null : DbLoodsmanSession.DA_GetInfoAboutLink_2( db, linkId, lockId, Result.SingleOrDefault<DtoDA_GetInfoAboutLink_2> );
         Auditor.LinkAccess( new LinkAccessPacket( db.DatabaseName, db.UserCredential.Username )
         {
            LockId = lockId == 0 ? null : lockId,
            Links =
            [
               new LinkAccess
               {
                  Access = access, Successful = message == null, FailureReason = message, LinkId = linkId, LinkType = ends?._NAME ?? linkType,
                  ParentVersion = Version( ends?._ID_PARENT ?? parentId ), ChildVersion = Version( ends?._ID_CHILD ?? childId )
               }
            ]
         } );
      }

      #endregion
   }
}

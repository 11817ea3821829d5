using System;
using System.Linq;
using Welletec.Plm.AppServer.BoReference;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The references of versions to objects of the business objects' catalogue (BO servers) and the catalogue's units of
   /// measure. The units come from the MDM classifier (MeasurementService); a version's reference (binding rule and
   /// location) is kept in the database. Reading the catalogue's objects needs the MDM object API, which is not here: a
   /// call that must read them (previews, independent attributes, sync, documents) answers as when the catalogue's
   /// server cannot be created, after the checks the database answers (the type's integration, the version's reference).
   /// </summary>
   internal class BoReferenceSystem : ServiceComponentBase, IBoReferenceContract
   {
      private const string NoObjectApi = "Клиент объектной модели справочника не установлен";

      private readonly MetaCacheSystem _metaCache;
      private readonly MeasurementService _measurementService;

      public BoReferenceSystem( DbSessionProvider dbSessionProvider, MetaCacheSystem metaCache, MeasurementService measurementService )
         : base( dbSessionProvider )
      {
         _metaCache = metaCache;
         _measurementService = measurementService;
      }

      public TableResult GetMUnitList( string stIdMeasure )
      {
         var measure = _measurementService.FindMeasure( stIdMeasure );
         if ( measure is null )
         {
            Error.ThrowInvalidArgument( nameof( stIdMeasure ) );
         }

         return MethodResultSerializer.SerializeList( measure.Units.Select( unit => new { _ID_UNIT = unit.Id, _NAME = unit.Name, _BASICUNIT = unit.IsBasic ? 1 : 0 } ) );
      }

      public object ConverseValue( object vaValue, string stIdUnit, string stIdNewUnit ) =>
         _measurementService.ConvertTo( stIdUnit, stIdNewUnit, Convert.ToDouble( vaValue ) );

      public TableResult GetBOVersions( string type, string location ) =>
         DbLoodsmanSession.PROC_GetBOVersions<TableResult>( db, type, location, MethodResult );

      public void ReferenceBOVersion( int versionId, int boTypeBindingRuleId, string objectLocation ) =>
         DbLoodsmanSession.PROC_ReferenceBOVersion( db, versionId, boTypeBindingRuleId, objectLocation );

      public object GetProductFromBO( string stTypeName, string stLocation ) => ReadCatalogue( stTypeName );

      public string PreviewBoObject( string typeName, string location ) => ReadCatalogue( typeName );

      public string PreviewBoObjectForVersion( string typeName, string location, int versionId ) => ReadCatalogue( typeName );

      public string PreviewBoObjectFromPolynom( string typeName, string location ) => ReadCatalogue( typeName );

      public string GetIndependentAttr( string typeName, string attrName, string location ) => ReadCatalogue( typeName );

      public string GetIndependentLinkAttr( string typeName, string attrName, string location ) => ReadCatalogue( typeName );

      /// <summary> The value of the catalogue object's property that the attribute is bound to (EditObjectSystem). </summary>
      internal PreviewObjectResultAttribute GetIndependentAttrInternal( string type, string attrName, string location ) => ReadCatalogue( type );

      internal PreviewObjectResultLinkAttribute GetIndependentLinkAttrInternal( string type, string attrName, string location ) => ReadCatalogue( type );

      /// <summary>
      /// The binary form of a catalogue value for an attribute of a binary type (an image or binary attribute: its base64
      /// text); null for the others, whose value is written as text.
      /// </summary>
      internal byte[] GetBinaryValue( PreviewObjectResultAttribute attribute, string value ) =>
         attribute?.Type is (int)Metadata.AttributeType.Image or (int)Metadata.AttributeType.Binary && !string.IsNullOrEmpty( value )
            ? Convert.FromBase64String( value ) : null;

      /// <summary> A version without a reference to the catalogue has nothing to synchronise. </summary>
      public object SyncBOData( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams )
      {
         var versionId = DbLoodsmanSession.PROC_GetVersionId( db, stTypeName, stProductName, stVersionNumber, inIdVersion );
         if ( string.IsNullOrWhiteSpace( VersionLocation( versionId ) ) )
         {
            Error.ThrowObjectHasNoLocation( stTypeName, stProductName );
         }

         return CatalogueAbsent();
      }

      public bool SendLoodsmanDocuments( int versionId ) => SendDocuments( versionId );

      public bool RemoveLoodsmanDocuments( int versionId ) => SendDocuments( versionId );

      /// <summary> The documents of a version go to the catalogue of its reference. </summary>
      private bool SendDocuments( int versionId )
      {
         if ( string.IsNullOrWhiteSpace( VersionLocation( versionId ) ) )
         {
            Error.ThrowIsNotABoObject( versionId );
         }

         return CatalogueAbsent();
      }

      private string VersionLocation( int versionId ) =>
         DbLoodsmanSession.PROC_GetVersionBOLocation( db, versionId, q => q.ExecuteList() ).SingleOrDefault()?._OBJECT_LOCATION;

      /// <summary> A type not integrated with the catalogue is not read from it. </summary>
      private dynamic ReadCatalogue( string type )
      {
         if ( _metaCache.TypeAssociations.Values.FirstOrDefault( x => x.Name == type )?.IsIntegrated != true )
         {
            return Error.ThrowTypeHasNoPolynomIntegrationException( type );
         }

         return CatalogueAbsent();
      }

      /// <summary> As the catalogue's server that cannot be created: the first BO server and the account in use. </summary>
      private dynamic CatalogueAbsent()
      {
         var firstServer = DbLoodsmanSession.CVI_GetBOServers( db, q => q.ExecuteList() ).FirstOrDefault();
         return Error.ThrowBoServerCreationError( firstServer?._NAME, db.ServerUserID.IsNullOrEmpty() ? db.UserStartedService : db.ServerUserID, NoObjectApi );
      }
   }
}

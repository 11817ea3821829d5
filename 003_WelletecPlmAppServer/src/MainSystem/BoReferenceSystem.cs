using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Welletec.Plm.AppServer.BoReference.Models;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.DbAccess;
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
   /// measure. The units come from the MDM classifier (MeasurementService), the catalogue's objects from the MDM session of
   /// the client's database (Polynom/PolynomApi over the stand-in's catalogue) as BoReference/PreviewBoObjectProvider reads
   /// them; a version's reference (binding rule and location) is kept in the database. Sync and documents send nothing to
   /// the catalogue (its object API takes no changes): they answer as when its server cannot be created, after the checks
   /// the database answers (the type's integration, the version's reference).
   /// </summary>
   internal class BoReferenceSystem : ServiceComponentBase, IBoReferenceContract
   {
      private const string NoObjectApi = "Справочник не принимает изменений";

      private readonly MetaCacheSystem _metaCache;
      private readonly MeasurementService _measurementService;
      private readonly PolynomInfo _polynomInfo;
      private readonly PolynomSessionFactory _sessionFactory;
      private readonly IMetaDataContract _metaData;

      public BoReferenceSystem( DbSessionProvider dbSessionProvider, MetaCacheSystem metaCache, MeasurementService measurementService,
         PolynomInfo polynomInfo, PolynomSessionFactory sessionFactory, IMetaDataContract metaData )
         : base( dbSessionProvider )
      {
         _metaCache = metaCache;
         _measurementService = measurementService;
         _polynomInfo = polynomInfo;
         _sessionFactory = sessionFactory;
         _metaData = metaData;
      }

      /// <summary> The catalogue in the MDM session of the client's database; a session that cannot be had answers 511. </summary>
      internal PolynomApi Catalogue()
      {
         try
         {
            var credentials = _polynomInfo.GetCredentials( db.DatabaseName ) ?? throw new BoServerCreationException( "Сервер ПОЛИНОМ:MDM базы данных не задан" );
            return new PolynomApi( new PolynomSessionProvider( credentials, _sessionFactory ).Session );
         }
         catch ( Exception e ) when ( e is not PdmException )
         {
            return CatalogueAbsent( e.Message );
         }
      }

      /// <summary> The provider of previews of objects of an integrated type. </summary>
      private PreviewBoObjectProvider Provider( string type ) =>
         _metaCache.TypeAssociations.IsTypeIntegrated( type )
            ? new PreviewBoObjectProvider( db, _metaCache, this, _measurementService, Catalogue(), (MetaDataSystem)_metaData )
            : Error.ThrowTypeHasNoPolynomIntegrationException( type );

      private static string Xml<T>( T value )
      {
         using var writer = new StringWriter();
         new XmlSerializer( typeof( T ) ).Serialize( writer, value );
         return writer.ToString();
      }

      /// <summary> A version of the type that refers to the location (the given one, when versionId is not 0); null when none. </summary>
      internal DtoPROC_GetProductVersions FindVersionByRef( string type, string location, int versionId = 0 ) =>
         DbLoodsmanSession.PROC_GetBOVersions( db, type, location, Result.Table ).Rows.Cast<DataRow>()
            .Select( r => new DtoPROC_GetProductVersions
            {
               _ID_VERSION = Convert.ToInt32( r["_ID_VERSION"] ), _PRODUCT = Convert.ToString( r["_PRODUCT"] ), _VERSION = Convert.ToString( r["_VERSION"] )
            } )
            .FirstOrDefault( v => versionId == 0 || v._ID_VERSION == versionId );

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

      /// <summary> The product (key attribute) the catalogue object gives an object of the type. </summary>
      public object GetProductFromBO( string stTypeName, string stLocation ) => Provider( stTypeName ).PreviewFromBo( stTypeName, stLocation, out _ ).Product;

      /// <summary> The XML of the object's preview: of the version referring to the location, else of the catalogue object. </summary>
      public string PreviewBoObject( string typeName, string location ) => Xml( Provider( typeName ).PreviewBoObject( typeName, location, LockId ) );

      public string PreviewBoObjectForVersion( string typeName, string location, int versionId ) =>
         Xml( Provider( typeName ).PreviewBoObject( typeName, location, LockId, false, versionId ) );

      /// <summary> The XML of the preview of the catalogue object itself. </summary>
      public string PreviewBoObjectFromPolynom( string typeName, string location ) => Xml( Provider( typeName ).PreviewFromBo( typeName, location, out _ ) );

      public string GetIndependentAttr( string typeName, string attrName, string location ) => Xml( GetIndependentAttrInternal( typeName, attrName, location ) );

      public string GetIndependentLinkAttr( string typeName, string attrName, string location ) => Xml( GetIndependentLinkAttrInternal( typeName, attrName, location ) );

      /// <summary> The value of the catalogue object's property that the attribute is bound to (EditObjectSystem). </summary>
      internal PreviewObjectResultAttribute GetIndependentAttrInternal( string type, string attrName, string location ) =>
         Provider( type ).GetIndependentAttr( type, attrName, location );

      internal PreviewObjectResultLinkAttribute GetIndependentLinkAttrInternal( string type, string attrName, string location ) =>
         Provider( type ).GetIndependentLinkAttr( type, attrName, location );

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

      /// <summary> As the catalogue's server that cannot be created: the first BO server and the account in use. </summary>
      private dynamic CatalogueAbsent( string reason = NoObjectApi )
      {
         var firstServer = DbLoodsmanSession.CVI_GetBOServers( db, q => q.ExecuteList() ).FirstOrDefault();
         return Error.ThrowBoServerCreationError( firstServer?._NAME, db.ServerUserID.IsNullOrEmpty() ? db.UserStartedService : db.ServerUserID, reason );
      }
   }
}

using System;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The versions linked to a version on every level, with the quantities multiplied along the way (Database/objectinfotree.sql),
   /// their files, the versions above a version, and the attributes of the versions or links that LoadIds loaded. A version named
   /// by type, product and version or by id that the user does not see answers error 41.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      /// <summary> The version by its id, or else by type, product and version (an empty version: the last one); error 41 when the user does not see it. </summary>
      private DataRow SeenVersion( string type, string product, string version, int versionId )
      {
         var id = DbLoodsmanSession.PROC_GetVersionId( db, type, product, version, versionId );
         var rows = DbLoodsmanSession.PROC_GetVersions( db, id.ToString(), null, Result.Table ).Rows;
         if ( rows.Count == 0 )
            Error.ThrowObjNotExists();
         return rows[0];
      }

      private int SeenVersionId( string type, string product, string version, int versionId ) =>
         Convert.ToInt32( SeenVersion( type, product, version, versionId )["_ID_VERSION"] );

      /// <summary> The rows with a column for each attribute of the list (ids), named by it, holding the value of the version the column idColumn names. </summary>
      private TableResult WithAttributes( DataTable table, string idColumn, string attrIds )
      {
         var ids = string.Join( ",", table.Rows.Cast<DataRow>().Select( r => r[idColumn] ) );
         var values = string.IsNullOrEmpty( attrIds ) || ids == "" ? new DataTable() : DbLoodsmanSession.PROC_GetAttributesValues( db, ids, attrIds, Result.Table );
         foreach ( DataRow value in values.Rows )
         {
            var name = (string)value["_NAME"];
            if ( !table.Columns.Contains( name ) )
               table.Columns.Add( name, typeof( string ) );
            foreach ( var row in table.Rows.Cast<DataRow>().Where( r => Convert.ToInt32( r[idColumn] ) == Convert.ToInt32( value["_ID_VERSION"] ) ) )
               row[name] = value["_VALUE"];
         }
         return MethodResultSerializer.SerializeTable( table );
      }

      /// <summary>
      /// The versions linked to the version (its parents when boInverse) by the link type; boFullLink: on every level (_USAGE: the
      /// version above on the way, the quantities multiplied along it), a row a path, or with boGroupByProduct a row a version and
      /// the version above it (_ASSEMBLY: its product) with the quantities summed. Without a version, the project list.
      /// </summary>
      public TableResult GetLinkedObjectsEx( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkType, bool boInverse,
         bool boFullLink, bool boGroupByProduct )
      {
         if ( string.IsNullOrWhiteSpace( stTypeName ) && string.IsNullOrWhiteSpace( stProductName ) && string.IsNullOrWhiteSpace( stVersionNumber ) && inIdVersion == 0 )
            return GetProjectListEx( false );
         return GetLinkedObjects2( SeenVersionId( stTypeName, stProductName, stVersionNumber, inIdVersion ), stLinkType, boInverse, boFullLink, boGroupByProduct );
      }

      /// <summary> As GetLinkedObjectsEx (boFullNAU: boFullLink); boForTree is not applied. </summary>
      public TableResult GetLinkedObjects( string stTypeName, string stProductName, string stVersionNumber, string stLink, bool boInverse, bool boFullNAU,
         bool boGroupByProduct, bool boForTree ) =>
         GetLinkedObjectsEx( stTypeName, stProductName, stVersionNumber, 0, stLink, boInverse, boFullNAU, boGroupByProduct );

      /// <summary> The versions linked below the version (every level: boFullLink; only documents: boViewOnlyDocuments), a row each of their files. </summary>
      public TableResult GetLinkedObjectsAndFiles( string stTypeName, string stProductName, string stVersionNumber, string stLinkType, bool boFullLink,
         bool boViewOnlyDocuments ) =>
         DbLoodsmanSession.PROC_GetLinkedFiles( db, SeenVersionId( stTypeName, stProductName, stVersionNumber, 0 ), stLinkType, boFullLink, boViewOnlyDocuments,
            MethodResult );

      /// <summary> As GetLinkedObjectsForObjects, with a column for each attribute of stAttrsIds holding the linked version's value. </summary>
      public TableResult GetLinkedObjectsAttrsForObjects( string stIds, string stLinksTypesIds, string stAttrsIds, bool boInverse ) =>
         WithAttributes( DbLoodsmanSession.PROC_GetLinkedForObjects( db, stIds, stLinksTypesIds, boInverse, Result.Table ), boInverse ? "_ID_PARENT" : "_ID_CHILD",
            stAttrsIds );

      /// <summary> The versions below those of the list on every level, whether they are used elsewhere and their parents seen and free; inParams is not used. </summary>
      public TableResult GetAllLinkedObjects( string stIds, int inParams ) => DbLoodsmanSession.PROC_GetAllLinked( db, stIds, MethodResult );

      /// <summary> The versions linked to the version (its parents when boInverse) by every link type, a row a link. </summary>
      public TableResult GetLObjs( int inIdVersion, bool boInverse ) =>
         DbLoodsmanSession.PROC_GetLinkedPaths( db, inIdVersion, "", boInverse, false, 0, MethodResult );

      /// <summary> The versions the version is linked below, once each. </summary>
      public TableResult? GetVersionParents( int versionId ) => DbLoodsmanSession.PROC_GetLinkedPaths( db, versionId, "", true, false, 2, MethodResult );

      /// <summary> The versions below the version on every level, once each: those the access given on it passes on to. </summary>
      public TableResult? GetChildObjectsForAccessTransition( int versionId ) =>
         DbLoodsmanSession.PROC_GetLinkedPaths( db, versionId, "", false, true, 2, MethodResult );

      /// <summary>
      /// The versions above the version on every level, once each, with the link type and level (1: its parents) of their nearest
      /// way to it; also GetInfoAboutVersion mode 10. The context is not applied (versions have no contexts here).
      /// </summary>
      public TableResult FindPath( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stContext ) =>
         DbLoodsmanSession.PROC_GetLinkedPaths( db, SeenVersionId( stTypeName, stProductName, stVersionNumber, inIdVersion ), "", true, true, 2, MethodResult );

      /// <summary> Loads the ids (separated by commas or chr(1)) for GetAttributesValues and GetExistsAttributes(2): inMode 1 versions, 2 links. </summary>
      public void LoadIds( string stIds, int inMode ) =>
         LoadIds( db, ( stIds ?? "" ).Split( ',', '\x01' ).Where( s => int.TryParse( s, out _ ) ).Select( int.Parse ).ToList(), (LoadIdsMode)inMode );

      /// <summary> The values of the attributes (ids; none: all) of the versions (inMode 1) or links (2) loaded; inParams is not used. </summary>
      public TableResult GetAttributesValues( string stAttributes, int inMode, int inParams ) =>
         inMode is 1 or 2 ? DbLoodsmanSession.PROC_GetLoadedAttributesValues( db, stAttributes, inMode, MethodResult ) : Error.ThrowNotSupportedMode( inMode );

      /// <summary> The attributes the versions (inMode 1) or links (2) loaded have values of. </summary>
      public TableResult GetExistsAttributes( int inMode ) => GetExistsAttributes2( inMode, 0 );

      /// <summary> attrMode: 0 all attributes, 1 without the system ones, 2 only those. </summary>
      public TableResult GetExistsAttributes2( int mode, int attrMode ) => DbLoodsmanSession.PROC_GetExistsAttributes( db, mode, attrMode, MethodResult );

      /// <summary> The versions of the list with their owner and dates, and a column for each attribute of stAttrIds holding its value. </summary>
      public TableResult GetPropObjects3( string stIds, string stAttrIds ) =>
         WithAttributes( DbLoodsmanSession.PROC_GetVersions( db, stIds, null, Result.Table ), "_ID_VERSION", stAttrIds );

      public TableResult GetPropObjects4( string objectIds ) => GetPropObjects( objectIds, 0 );

      /// <summary> The versions of the project types. </summary>
      public TableResult GetProjectList() => GetProjectListEx( false );
   }
}

using System.Collections.Generic;
using System.Data;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The information about object versions as the session's user sees them: a version, its attributes and files, the
   /// versions linked to it, its tree, the links and their attributes. Versions the user holds no access on are left out.
   /// A version in a work project shows locked; the database keeps no labels or revisions.
   /// </summary>
   internal partial class ObjectInfoSystem : ServiceComponentBase, IObjectInfoContract
   {
      public ObjectInfoSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      #region Versions

      /// <summary>
      /// inMode: 2 the attributes without the system ones, 3 all attributes, 7 the files, 13 the owner, 15 the version itself; the
      /// other modes: GetOtherInfoAboutVersion (ObjectInfoSystem.Versions.cs).
      /// </summary>
      public TableResult GetInfoAboutVersion( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inMode ) =>
         inMode switch
         {
            2 or 3 => DbLoodsmanSession.PROC_GetVersionAttributes( db, stTypeName, stProductName, stVersionNumber, inIdVersion, inMode == 3, MethodResult ),
            7 => DbLoodsmanSession.PROC_GetVersionFiles( db, stTypeName, stProductName, stVersionNumber, inIdVersion, MethodResult ),
            13 => DbLoodsmanSession.PROC_GetVersionOwner( db, stTypeName, stProductName, stVersionNumber, inIdVersion, MethodResult ),
            15 => DbLoodsmanSession.PROC_GetVersionFullInfo( db, stTypeName, stProductName, stVersionNumber, inIdVersion, MethodResult ),
            _ => GetOtherInfoAboutVersion( stTypeName, stProductName, stVersionNumber, inIdVersion, inMode )
         };

      /// <summary> The files of the version (mode 7); lockedFiles is not filled (its callers discard it). </summary>
      public DataTable GetInfoAboutVersion7AsDataTable( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion,
         out Dictionary<int, PdmProjectFile> lockedFiles )
      {
         lockedFiles = new Dictionary<int, PdmProjectFile>();
         return DbLoodsmanSession.PROC_GetVersionFiles( db, stTypeName, stProductName, stVersionNumber, inIdVersion, Welletec.Plm.DbAccess.Result.Table );
      }

      /// <summary> 1 when the version exists, else 0. </summary>
      public object ExistsObject( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion ) =>
         DbLoodsmanSession.PROC_GetVersionId( db, stTypeName, stProductName, stVersionNumber, inIdVersion ) != 0 ? 1 : 0;

      /// <summary> The version's id, 0 when there is none; an empty version number names the last version. </summary>
      public int GetVersionId( string typeName, string productName, string versionNumber ) =>
         DbLoodsmanSession.PROC_GetVersionId( db, typeName, productName, versionNumber, 0 );

      /// <summary> The versions of a comma-separated id list; inParams is not used. </summary>
      public TableResult GetPropObjects( string stObjectList, int inParams ) => DbLoodsmanSession.PROC_GetVersions( db, stObjectList, null, MethodResult );

      /// <summary> The versions of a comma-separated id list, with type and state ids; inParams is not used. </summary>
      public TableResult GetPropObjects2( string stObjectList, int inParams ) => DbLoodsmanSession.PROC_GetVersions( db, stObjectList, null, MethodResult );

      public TableResult GetInfoAboutVersionByGuid( string[] guids ) =>
         DbLoodsmanSession.PROC_GetVersions( db, null, string.Join( ',', guids ?? [] ), MethodResult );

      /// <summary> The versions that bear the product name in the type, those the user may not see included. </summary>
      public TableResult CheckUniqueName( string stTypeName, string stProductName ) =>
         DbLoodsmanSession.PROC_CheckUniqueName( db, stTypeName, stProductName, MethodResult );

      /// <summary> The versions of the object. </summary>
      public TableResult GetVersionList( string stTypeName, string stProductName ) =>
         DbLoodsmanSession.PROC_GetVersionList( db, stTypeName, 0, stProductName, 0, MethodResult );

      public TableResult GetVersionList2( int inIdType, string stProduct ) =>
         DbLoodsmanSession.PROC_GetVersionList( db, null, inIdType, stProduct, 0, MethodResult );

      /// <summary> The versions of the object whose main version (its first) is mainId. </summary>
      public TableResult GetVersionListByMainId( int mainId ) => DbLoodsmanSession.PROC_GetVersionList( db, null, 0, null, mainId, MethodResult );

      /// <summary> The values of the attributes (ids; none: all) of the versions (ids). </summary>
      public TableResult GetAttributesValues2( string stIds, string stAttrIds ) =>
         DbLoodsmanSession.PROC_GetAttributesValues( db, stIds, stAttrIds, MethodResult );

      /// <summary> Whether the session's user may delete each version: with full access. </summary>
      public TableResult GetRightsToDeleteVersions( int[] versionIds ) =>
         DbLoodsmanSession.PROC_GetRightsToDelete( db, ConvertEx.ToBigEndian( versionIds ?? [] ), MethodResult );

      #endregion

      #region Links

      /// <summary> The links between the two versions, in either direction (_FLAG 1: the second is the parent). </summary>
      public TableResult GetLinks( int inIdVersion1, int inIdVersion2 ) =>
         DbLoodsmanSession.PROC_GetLinksBetween( db, inIdVersion1, inIdVersion2, MethodResult );

      public TableResult GetLinkedFast( int inIdVersion, string stLinkType, bool boInverse ) =>
         DbLoodsmanSession.PROC_GetLinked( db, inIdVersion, stLinkType, boInverse, MethodResult );

      public TableResult GetLinkedFast2( int inIdVersion, string stLinkType, bool boInverse ) =>
         DbLoodsmanSession.PROC_GetLinked( db, inIdVersion, stLinkType, boInverse, MethodResult );

      /// <summary>
      /// The versions linked to the version by the link type (its parents when boInverse), as GetLinkedFast2; without a
      /// version, the project list. boFullLink: on every level, as GetLinkedObjectsEx (ObjectInfoSystem.Links.cs) tells.
      /// </summary>
      public TableResult GetLinkedObjects2( int inIdVersion, string stLinkType, bool boInverse, bool boFullLink, bool boGroupByProduct )
      {
         if ( inIdVersion == 0 )
            return GetProjectList2( 1 );
         return boFullLink
            ? DbLoodsmanSession.PROC_GetLinkedPaths( db, inIdVersion, stLinkType, boInverse, true, boGroupByProduct ? 1 : 0, MethodResult )
            : DbLoodsmanSession.PROC_GetLinked( db, inIdVersion, stLinkType, boInverse, MethodResult );
      }

      /// <summary> inMode: 1 the link with its type and quantities, 2 the two versions it links. </summary>
      public TableResult GetInfoAboutLink( int inIdLink, int inMode ) => GetInfoAboutLinks( [inIdLink], inMode );

      public TableResult GetInfoAboutLinks( int[] linkIds, int mode ) =>
         mode switch
         {
            1 => DbLoodsmanSession.PROC_GetLinksInfo( db, ConvertEx.ToBigEndian( linkIds ?? [] ), MethodResult ),
            2 => DbLoodsmanSession.PROC_GetLinksEnds( db, ConvertEx.ToBigEndian( linkIds ?? [] ), MethodResult ),
            _ => Error.ThrowNotSupportedMode( mode )
         };

      public TableResult GetLinkAttributes( int inIdNAU ) => DbLoodsmanSession.PROC_GetLinkAttributes( db, inIdNAU, true, MethodResult );

      /// <summary> mode: 0 all attributes of the link, 1 without the system ones. </summary>
      public TableResult GetLinkAttributes2( int linkId, int mode ) =>
         mode is 0 or 1 ? DbLoodsmanSession.PROC_GetLinkAttributes( db, linkId, mode == 0, MethodResult ) : Error.ThrowNotSupportedMode( mode );

      /// <summary> The versions linked to each version of the list (their parents when boInverse) by the link types (ids). </summary>
      public TableResult GetLinkedObjectsForObjects( string stObjectsIds, string stLinksTypesIds, bool boInverse ) =>
         DbLoodsmanSession.PROC_GetLinkedForObjects( db, stObjectsIds, stLinksTypesIds, boInverse, MethodResult );

      #endregion

      #region Trees and projects

      /// <summary>
      /// Every version below the given one by the link types (chr(1)-separated); without a version, the project list.
      /// The attributes (boWithAttrs) are not supported.
      /// </summary>
      public TableResult GetTree( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stLinkTypes, bool boWithAttrs )
      {
         if ( boWithAttrs )
            return Error.ThrowMethodNotSupported();
         if ( string.IsNullOrEmpty( stTypeName ) && string.IsNullOrEmpty( stProductName ) && string.IsNullOrEmpty( stVersionNumber ) && inIdVersion == 0 )
            return GetProjectListEx( false );
         return DbLoodsmanSession.PROC_GetTree( db, stTypeName, stProductName, stVersionNumber, inIdVersion, stLinkTypes, false, MethodResult );
      }

      /// <summary> The first level below the version; without a version, the project list (inParams as GetProjectList2's). </summary>
      public TableResult GetTree2( int inIdVersion, string stLinkTypes, int inParams ) =>
         inIdVersion == 0
            ? GetProjectList2( inParams )
            : DbLoodsmanSession.PROC_GetTree( db, null, null, null, inIdVersion, stLinkTypes, true, MethodResult );

      /// <summary> Every link below the versions of a comma-separated id list; inParams is not used. </summary>
      public TableResult GetFullTree( string stIds, int inParams ) => DbLoodsmanSession.PROC_GetFullTree( db, stIds, MethodResult );

      /// <summary> The versions of the project types; the attributes (boWithAttrs) are not supported. </summary>
      public TableResult GetProjectListEx( bool boWithAttrs ) =>
         boWithAttrs ? Error.ThrowMethodNotSupported() : DbLoodsmanSession.PROC_GetProjectList( db, true, MethodResult );

      /// <summary> inParams: 0 the project versions the session's user owns, 1 all. </summary>
      public TableResult GetProjectList2( int inParams ) => DbLoodsmanSession.PROC_GetProjectList( db, inParams != 0, MethodResult );

      #endregion
   }
}

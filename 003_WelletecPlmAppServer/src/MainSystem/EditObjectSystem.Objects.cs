using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The editing of objects as the session's user may (Database/objectwrite.sql): new objects, versions and copies, states,
   /// the deletion of versions, renames and spec info. A batch answers a row for each of its rows; a single call throws the
   /// error of its row.
   /// </summary>
   internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
   {
      public EditObjectSystem( DbSessionProvider dbSessionProvider, MetaCacheSystem metaCache, IObjectInfoContract objectInfo,
         IBoReferenceContract boReference, IFileManager fileManager )
         : base( dbSessionProvider )
      {
         MetaCache = metaCache;
         ObjectInfo = (ObjectInfoSystem)objectInfo;
         BoReference = (BoReferenceSystem)boReference;
         FileManager = (Service.Files.FileManager)fileManager;
      }

      private MetaCacheSystem MetaCache { get; }

      private ObjectInfoSystem ObjectInfo { get; }

      private BoReferenceSystem BoReference { get; }

      private Service.Files.FileManager FileManager { get; }

      #region Helpers

      private static string Json( object rows ) => JsonSerializer.Serialize( rows );

      /// <summary> The writes go to the object-access audit (when the log takes audit.object). </summary>
      private static readonly QueryAuditOptions Audited = new() { Enabled = true };

      /// <summary> The rows of a result; throws the error of the first one that failed (_ERRCODE or _ERR_CODE not 0). </summary>
      private static DataTable Check( DataTable table )
      {
         foreach ( DataRow row in table.Rows )
         {
            var column = table.Columns.Contains( "_ERRCODE" ) ? "_ERRCODE" : "_ERR_CODE";
            var code = row[column] is DBNull ? 0 : Convert.ToInt32( row[column] );
            if ( code != 0 )
               throw new PdmException( code, Convert.ToString( row[column == "_ERRCODE" ? "_ERRMSG" : "_ERR_MSG"] ) );
         }
         return table;
      }

      private static int IdOf( DataTable table, string column ) => Convert.ToInt32( Check( table ).Rows[0][column] );

      private int VersionIdOf( string type, string product, string version ) => DbLoodsmanSession.PROC_GetVersionId( db, type, product, version, 0 );

      /// <summary> The element i of a row (an object array), null when the row is shorter. </summary>
      private static object Field( object row, int i ) =>
         row is object[] fields ? ( i < fields.Length ? fields[i] : null ) : Error.ThrowInvalidArgument();

      /// <summary> The failure reason of an audit record: the error's code and text. </summary>
      private static string GetErrorMessage( int? errCode, string errMessage ) =>
         $"Ошибка {errCode}: {( string.IsNullOrWhiteSpace( errMessage ) ? "Сообщение об ошибке отсутствует" : errMessage )}";

      private static byte[] GetBytes( string text, System.Text.Encoding encoding ) => encoding.GetBytes( text );

      private static string Text( object value ) =>
         value is null or DBNull ? null : value is IFormattable formattable ? formattable.ToString( null, CultureInfo.InvariantCulture ) : value.ToString();

      #endregion

      #region New objects

      /// <summary> The first version (1) of a new object; inProject is not kept (projects are marked by their type). </summary>
      public object NewObject( string stTypeName, string stStateName, string stKeyAttr, int inProject ) =>
         IdOf( DbLoodsmanSession.PROC_NewObjects( db, Json( new[] { new { type = stTypeName, product = stKeyAttr, state = stStateName } } ), LockId, Result.Table, Audited ), "_NEW_ID" );

      public int NewObjectEx( string type, string product, string version, string state, int isProject ) =>
         IdOf( DbLoodsmanSession.PROC_NewObjects( db, Json( new[] { new { type, product, version, state } } ), LockId, Result.Table, Audited ), "_NEW_ID" );

      /// <summary> Rows: type, product, state, is project (not kept), guid (optional). </summary>
      public TableResult NewObject2( object[] objects ) =>
         DbLoodsmanSession.PROC_NewObjects( db, Json( ( objects ?? [] ).Select( row => new
         {
            type = Text( Field( row, 0 ) ), product = Text( Field( row, 1 ) ), state = Text( Field( row, 2 ) ), guid = Text( Field( row, 4 ) )
         } ) ), LockId, MethodResult, Audited );

      public TableResult NewObjects( NewObjectsModel[] objectModels ) =>
         DbLoodsmanSession.PROC_NewObjects( db, Json( ( objectModels ?? [] ).Select( model => new
         {
            type = model.TypeName, product = model.Product, state = model.StateName, guid = model.Guid?.ToString()
         } ) ), LockId, MethodResult, Audited );

      /// <summary> The child (found, or a new object of the version number) linked below the parent; the child's id. boKeyInsert is not used. </summary>
      public object InsertObject( string stParentType, string stParentProduct, string stParentVersion, string stTypeName, string stProductName,
         string stVersionNumber, string stLink, string stStateName, bool boKeyInsert )
      {
         var parent = VersionIdOf( stParentType, stParentProduct, stParentVersion );
         if ( parent == 0 )
            return Error.ThrowObjNotExists();
         var child = VersionIdOf( stTypeName, stProductName, stVersionNumber );
         if ( child == 0 )
            child = NewObjectEx( stTypeName, stProductName, stVersionNumber, stStateName, 0 );
         AddLink( parent, child, stLink, null, null, null );
         return child;
      }

      #endregion

      #region Versions and copies

      private static string FilesJson( IEnumerable<FileCopyInfo> files ) =>
         Json( ( files ?? [] ).Select( f => new
         {
            from_path = f.OriginalFilePath?.Directory, from_name = f.OriginalFilePath?.Filename,
            to_path = f.NewFilePath?.Directory, to_name = f.NewFilePath?.Filename
         } ) );

      /// <summary>
      /// The next version of the source's object, with its attribute values, files (renamed as files says), links to its
      /// children (not with IgnoreChildrenLinks) and rights (with InheritAccessRights); rank and isWeb are not used. The
      /// version is complete when this returns: newObjects names it, copyParameters is empty (the files are copied in the database).
      /// </summary>
      public int CreateVersion( int sourceVersion, int rank, string initialState, NewVersionOptions options, List<FileCopyInfo> files, bool isWeb,
         out Dictionary<int, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         var id = Copy( sourceVersion, null, initialState, (int)options, files, out newObjects, out copyParameters );
         if ( Auditor.IsTagEnabled( Auditor.ChangeVersionTag ) )
            Auditor.ManagementVersion( new ChangeVersionPacket( db.DatabaseName, db.UserCredential.Username ) { LockId = LockId } );
         return id;
      }

      /// <summary> A new object of the source's type named newName (version 1), taking what CreateVersion takes. </summary>
      public int CreateCopy( int baseVersionId, string newName, string newState, CreateCopyOptions options, List<FileCopyInfo> files, bool isWeb,
         out Dictionary<int, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters ) =>
         Copy( baseVersionId, newName ?? "", newState, (int)options, files, out newObjects, out copyParameters );

      private int Copy( int source, string product, string state, int options, List<FileCopyInfo> files,
         out Dictionary<int, NewObjectProperties> newObjects, out List<Tuple<IPdmFile, PdmProjectFile, List<Tuple<PdmProjectFile, PdmProjectFile>>>> copyParameters )
      {
         var id = IdOf( DbLoodsmanSession.PROC_CopyVersion( db, source, product, state, options, FilesJson( files ), LockId, Result.Table, Audited ), "_ID" );
         newObjects = new Dictionary<int, NewObjectProperties> { [id] = new NewObjectProperties() };
         copyParameters = [];
         return id;
      }

      /// <summary> CreateVersion and CreateCopy leave nothing to complete. </summary>
      public void CompleteVersionCreation( List<NewObjectProperties> objects )
      {
      }

      #endregion

      #region States, deletion, renames

      public void UpdateStateOnObjectById( int inIdVersion, string stStateName ) =>
         Check( DbLoodsmanSession.PROC_VersionsBatch( db, inIdVersion.ToString( CultureInfo.InvariantCulture ), 0, 0, stStateName, LockId, Result.Table, Audited ) );

      public void UpdateStateOnObject( string stTypeName, string stProductName, string stVersionNumber, string stStateName ) =>
         UpdateStateOnObjectById( VersionIdOf( stTypeName, stProductName, stVersionNumber ), stStateName );

      /// <summary> The versions (comma-separated ids) that kept their state, with the reason. </summary>
      public TableResult UpdateStates( string stIds, int inIdState ) =>
         DbLoodsmanSession.PROC_VersionsBatch( db, stIds, 0, inIdState, null, LockId, MethodResult, Audited );

      /// <summary> The versions (comma-separated ids) that were not deleted, with the reason; inParams is not used. </summary>
      public TableResult KillVersions( string stIds, int inParams ) =>
         DbLoodsmanSession.PROC_VersionsBatch( db, stIds, 1, 0, null, LockId, MethodResult, Audited );

      public void KillVersionById( int inIdVersion ) =>
         Check( DbLoodsmanSession.PROC_VersionsBatch( db, inIdVersion.ToString( CultureInfo.InvariantCulture ), 1, 0, null, LockId, Result.Table, Audited ) );

      public void KillVersion( string stTypeName, string stProductName, string stVersionNumber ) =>
         KillVersionById( VersionIdOf( stTypeName, stProductName, stVersionNumber ) );

      /// <summary> Renames the object (all its versions); the new name. </summary>
      public object UpObject( string stTypeName, string stProductName, string stNewName )
      {
         Check( DbLoodsmanSession.PROC_Rename( db, VersionIdOf( stTypeName, stProductName, "" ), 0, stNewName, Result.Table ) );
         return stNewName;
      }

      public void UpdateVersionNumber( int versionId, string versionNumber ) =>
         Check( DbLoodsmanSession.PROC_Rename( db, versionId, 1, versionNumber, Result.Table ) );

      /// <summary> The link goes below the version (another version of its parent's object); the link's id. </summary>
      public int MoveLinkToVersion( int linkId, int versionId )
      {
         Check( DbLoodsmanSession.PROC_Rename( db, linkId, 2, versionId.ToString( CultureInfo.InvariantCulture ), Result.Table ) );
         return linkId;
      }

      #endregion

      #region Spec info

      public void SetVersionSpecInfo( string consumer, int versionId, byte[] specInfo ) =>
         Check( DbLoodsmanSession.PROC_SetSpecInfo( db, consumer, 0, versionId, 0, null, specInfo, Result.Table ) );

      public void SetLinkSpecInfo( string consumer, int linkId, byte[] specInfo ) =>
         Check( DbLoodsmanSession.PROC_SetSpecInfo( db, consumer, 1, linkId, 0, null, specInfo, Result.Table ) );

      public void SetMainSpecInfoById( string consumer, int mainId, byte[] specInfo ) =>
         Check( DbLoodsmanSession.PROC_SetSpecInfo( db, consumer, 2, mainId, 0, null, specInfo, Result.Table ) );

      public void SetMainSpecInfoByTypeIdAndKeyAttr( string consumer, int typeId, string keyAttr, byte[] specInfo ) =>
         Check( DbLoodsmanSession.PROC_SetSpecInfo( db, consumer, 2, 0, typeId, keyAttr, specInfo, Result.Table ) );

      #endregion
   }
}

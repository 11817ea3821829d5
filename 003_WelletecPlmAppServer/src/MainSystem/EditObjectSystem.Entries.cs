using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The entries of links (Database/objectwrite_entries.sql) with their attribute values, the absolute entries of versions and
   /// their borrows, the order of links, the display values of binary values, the project mark, the change of type and the
   /// copy of the older contract. A batch answers a row for each of its rows; a single call throws the error of its row.
   /// </summary>
   internal partial class EditObjectSystem
   {
      #region Link entries

      /// <summary> The code and text of a placement or representation key the entry may not take (601, 602), else (0, null). </summary>
      private (int Code, string Message) EntryCheck( string placement, string boRepresentationKey )
      {
         var (code, message) = CheckValidBoRepresentationKeyAndPlacement( placement, boRepresentationKey );
         return (code, code == 0 ? null : message);
      }

      public TableResult AddLinkEntry( int linkId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity )
      {
         ThrowIfValidationPlacementOrBoRepresentationKeyError( cadPlacement, boRepresentationKey );
         return MethodResultSerializer.SerializeTable( Check( DbLoodsmanSession.PROC_AddLinkEntries( db, Json( new[]
         {
            new { link = linkId, cad_key = cadKey, placement = cadPlacement, min = minQuantity, max = maxQuantity, bo_key = boRepresentationKey }
         } ), Result.Table ) ) );
      }

      /// <summary> Rows: link id, CAD key, placement, minimum, maximum, entry guid, family key, representation key. </summary>
      public TableResult AddLinkEntries2( object[][] linkEntries ) =>
         DbLoodsmanSession.PROC_AddLinkEntries( db, Json( ( linkEntries ?? [] ).Select( row =>
         {
            var (code, msg) = EntryCheck( Text( Field( row, 2 ) ), Text( Field( row, 7 ) ) );
            return new
            {
               link = Convert.ToInt32( Field( row, 0 ) ), cad_key = Text( Field( row, 1 ) ), placement = Text( Field( row, 2 ) ), min = Quantity( Field( row, 3 ) ),
               max = Quantity( Field( row, 4 ) ), guid = Text( Field( row, 5 ) ), family_key = Text( Field( row, 6 ) ), bo_key = Text( Field( row, 7 ) ), code, msg
            };
         } ) ), MethodResult );

      public void UpdateLinkEntry( int linkEntryId, string cadKey, string cadPlacement, string boRepresentationKey, double minQuantity, double maxQuantity ) =>
         Check( UpdateEntries( [[linkEntryId, minQuantity, maxQuantity, cadPlacement, true, boRepresentationKey, true, cadKey, true]], Result.Table ) );

      /// <summary>
      /// Rows: entry id, minimum, maximum, placement, whether to set it, representation key, whether to set it, CAD key, whether to
      /// set it.
      /// </summary>
      public TableResult UpdateLinkEntries2( object[][] linkEntries ) => UpdateEntries( linkEntries, MethodResult );

      private T UpdateEntries<T>( object[][] rows, Func<IDbQuery, T> executor ) =>
         DbLoodsmanSession.PROC_UpdateLinkEntries( db, Json( ( rows ?? [] ).Select( row =>
         {
            bool Flag( int i ) => Field( row, i ) is { } f && Convert.ToBoolean( f, CultureInfo.InvariantCulture );
            var (code, msg) = EntryCheck( Flag( 4 ) ? Text( Field( row, 3 ) ) : null, Flag( 6 ) ? Text( Field( row, 5 ) ) : null );
            return new
            {
               entry = Convert.ToInt32( Field( row, 0 ) ), min = Quantity( Field( row, 1 ) ) ?? 1, max = Quantity( Field( row, 2 ) ) ?? 1,
               placement = Text( Field( row, 3 ) ), upd_placement = Flag( 4 ), bo_key = Text( Field( row, 5 ) ), upd_bo_key = Flag( 6 ),
               cad_key = Text( Field( row, 7 ) ), upd_cad_key = Flag( 8 ), code, msg
            };
         } ) ), executor );

      /// <summary> The rows of the entries that were not deleted. </summary>
      public TableResult DeleteLinkEntries( int[] linkEntryIds ) =>
         DbLoodsmanSession.PROC_DeleteLinkEntries( db, string.Join( ",", linkEntryIds ?? [] ), MethodResult );

      /// <summary> Rows: entry id, attribute name, value, unit. </summary>
      public TableResult SetLinkEntryAttributeValues2( object[][] attributeValues ) =>
         DbLoodsmanSession.PROC_SetLinkEntryAttributeValues( db, Json( ( attributeValues ?? [] ).Select( row => new
         {
            entry = Convert.ToInt32( Field( row, 0 ) ), name = Text( Field( row, 1 ) ), value = Text( Field( row, 2 ) ), unit = Text( Field( row, 3 ) )
         } ) ), false, MethodResult );

      /// <summary> Rows: entry id, attribute name. </summary>
      public TableResult DeleteLinkEntryAttributeValues2( object[][] attributeValues ) =>
         DbLoodsmanSession.PROC_SetLinkEntryAttributeValues( db, Json( ( attributeValues ?? [] ).Select( row => new
         {
            entry = Convert.ToInt32( Field( row, 0 ) ), name = Text( Field( row, 1 ) )
         } ) ), true, MethodResult );

      public void SetLinkOrder( int linkId, int linkOrder ) => DbLoodsmanSession.PROC_SetLinkOrder( db, linkId, linkOrder, LockId );

      #endregion

      #region Absolute entries

      /// <summary>
      /// The absolute entry of the source version along its path (the primary one, made when there is none) and the entry of the
      /// target version along its path that borrows it; one row of their ids.
      /// </summary>
      public TableResult CreateAbsEntryBorrow( int sourceVersionId, int[] sourceLinkEntryIds, int targetVersionId, int[] targetLinkEntryIds ) =>
         MethodResultSerializer.SerializeTable( CreateAbsEntryBorrowInternal( sourceVersionId, sourceLinkEntryIds, targetVersionId, targetLinkEntryIds, false ) );

      /// <summary> isNewLink: the link of the target path is new (nothing more to do then: its entries were made with it). </summary>
      private DataTable CreateAbsEntryBorrowInternal( int rootSourceVersionId, int[] sourcePath, int rootTargetVersionId, int[] targetPath, bool isNewLink ) =>
         Check( DbLoodsmanSession.PROC_CreateAbsEntryBorrow( db, rootSourceVersionId, string.Join( ",", sourcePath ?? [] ), rootTargetVersionId,
            string.Join( ",", targetPath ?? [] ), Result.Table ) );

      public void DeleteAbsEntry( int absEntryId ) => Check( DbLoodsmanSession.PROC_DeleteAbsEntry( db, absEntryId, Result.Table ) );

      /// <summary> Loads the path (link entry ids from the root version down) that the absolute-entry procedures read. </summary>
      private static void LoadAbsEntryPathTable( DbSession db, int[] path )
      {
         DbLoodsmanSession.PROC_CreateAbsEntryPathTable( db );
         db.LoadTable( path.Select( ( id, i ) => (id, i) ), "#AbsEntryPath", "tmpAbsEntryPath", m => m
            .Map( "inOrder", x => x.i, DbType.Int32 )
            .Map( "inIdLinkEntry", x => x.id, DbType.Int32 ) );
      }

      public static void LoadAddAbsEntriesTable( DbSession db, IEnumerable<AddAbsEntriesTable> absEntries )
      {
         DbLoodsmanSession.PROC_CreateAddAbsEntriesTable( db );
         db.LoadTable( absEntries, "#AddAbsEntries", "tmpAddAbsEntries", m => m
            .Map( "inIndex", x => x.Index, DbType.Int32 )
            .Map( "inIdVersion", x => x.VersionId, DbType.Int32 )
            .Map( "uidGUID", x => x.Guid, DbType.Guid )
            .Map( "uidAbsFamilyKey", x => x.AbsFamilyKey, DbType.Guid )
            .Map( "uidBorrowKey", x => x.BorrowKey, DbType.Guid )
            .Map( "uidAbsFamilyKeySourse", x => x.Source, DbType.Guid )
            .Map( "biIsEquivalent", x => x.BorrowMark, DbType.Int16 ), true );
      }

      #endregion

      #region Order, display values, projects, type, copies

      public void SetAttrDisplayValue( int Id, string attrName, string attrDisplayName ) =>
         Check( DbLoodsmanSession.PROC_SetBlobAttributeDisplayValue( db, 0, Id, attrName, attrDisplayName, Result.Table ) );

      public void SetLinkAttrDisplayValue( int linkId, string attrName, string attrDisplayName ) =>
         DbLoodsmanSession.PROC_SetLinkAttributeDisplayValue( db, linkId, attrName, attrDisplayName, LockId );

      /// <summary> Marks the object (all its versions) as a project, or not; only an object of a type that may be a project takes it. </summary>
      public void IsProject( string stTypeName, string stProductName, bool boIsProject ) =>
         Check( DbLoodsmanSession.PROC_SetIsProject( db, stTypeName, stProductName, boIsProject, Result.Table ) );

      /// <summary>
      /// What the object loses when its type becomes the new one (codes 1: attribute values of the old type's attributes, 2: links
      /// no link rule of the new type allows, 8: a state the new type has not), and without boOnlyReport the change. inParams is
      /// not used (ChangeTypeOptions has only its default).
      /// </summary>
      public TableResult ChangeType( string stTypeName, string stProductName, string stNewTypeName, bool boOnlyReport, int inParams ) =>
         ChangeType( stTypeName, stProductName, stNewTypeName, boOnlyReport, (ChangeTypeOptions)inParams, out _ );

      /// <summary> filesToDelete is empty: the files stay with the versions. </summary>
      public TableResult ChangeType( string type, string product, string newType, bool reportOnly, ChangeTypeOptions options, out List<PdmProjectFile> filesToDelete )
      {
         filesToDelete = [];
         var table = DbLoodsmanSession.PROC_ChangeType( db, type, product, newType, reportOnly, Result.Table );
         var refused = table.Rows.Cast<DataRow>().FirstOrDefault( r => Convert.ToInt32( r["_CODE"] ) < 0 );
         if ( refused != null )
            throw new PdmException( Convert.ToInt32( refused["_ERRCODE"] ), Convert.ToString( refused["_ERRMSG"] ) );
         table.Columns.Remove( "_ERRCODE" );
         table.Columns.Remove( "_ERRMSG" );
         return MethodResultSerializer.SerializeTable( table );
      }

      /// <summary> As CreateCopy of the newer contract; rows of vaFileList: folder, name, new folder, new name. The new version's id. </summary>
      public object CreateCopy( int inIdVersion, string stProductName, string stStateName, object[] vaFileList, int inParams ) =>
         CreateCopy( inIdVersion, stProductName, stStateName, (CreateCopyOptions)inParams, ( vaFileList ?? [] ).Select( row => new FileCopyInfo
         {
            OriginalFilePath = new FilePath( Text( Field( row, 0 ) ) ?? "", Text( Field( row, 1 ) ) ),
            NewFilePath = new FilePath( Text( Field( row, 2 ) ) ?? "", Text( Field( row, 3 ) ) )
         } ).ToList(), false, out _, out _ );

      #endregion
   }
}

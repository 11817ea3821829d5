/*
 * Reads and changes the files of document versions stored in the database, always through the
 * session's working project (LockId). Many interface members only raise a not-supported error. The
 * working path is UpFileById, RegistrationOfFile and IntegratorSystem calls into AddFileWeb, while
 * Delete and Rename also go through WorkCopy. WorkCopy checks that the document is checked out
 * into the session's project, finds the file as the project sees it, and makes a work copy from
 * the version file when the project has none. ProjectFile then reloads the resulting project file
 * record. The db connection and LockId come from ServiceComponentBase and are shared by every
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Файлы версий объектов (документов). Содержимое хранится в базе данных. Файлы меняются только в рабочем проекте,
   /// к которому подключён сеанс и в который взята версия: добавление, переименование и удаление дают рабочие копии,
   /// которые записываются в файлы версии при сохранении проекта (<see cref="CheckOutSystem.Submit(string, string, ICollection{int}, ICollection{int}, ProjectSubmitOptions)"/>).
   /// </summary>
   internal class FileSystem : ServiceComponentBase, IFileContract
   {
      /// <summary>
      /// Used only by RegistrationOfFile, to create the document object and link it to its parent
      /// version.
      /// </summary>
      private readonly IEditObjectContract _editObject;

      public FileSystem( DbSessionProvider dbSessionProvider, IEditObjectContract editObject )
         : base( dbSessionProvider )
      {
         _editObject = editObject;
      }

      /// <summary>
      /// Path-based members like this one raise a method-not-supported error. Callers have to use
      /// the document-id forms, such as UpFileById and GetFileById.
      /// </summary>
      public void UpFile( string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFileName, byte[] vaFileData, DateTime dtDateOfCreate, bool boDel ) =>
         Error.ThrowMethodNotSupported( "UpFile" );

      public void RenameFile( string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath, string stNewFileName, string stNewFullFilePath ) =>
         Error.ThrowMethodNotSupported( "RenameFile" );

      public object GetFile( string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath ) =>
         Error.ThrowMethodNotSupported( "GetFile" );

      public TableResult GetInfoAboutFile( string stFileName, string stFullFilePath ) => Error.ThrowMethodNotSupported( "GetInfoAboutFile" );

      public DataTable GetInfoAboutFileAsDataTable( string stFileName, string stFullFilePath, out Dictionary<int, PdmProjectFile> lockedFiles )
      {
         // The out parameter must be assigned before the throwing return expression, or the method
         // does not compile.
         lockedFiles = null;
         return Error.ThrowMethodNotSupported( "GetInfoAboutFileAsDataTable" );
      }

      /// <summary> Новое содержимое файла документа в рабочем проекте; boDel (удаление локального файла) — дело клиента. </summary>
      public void UpFileById( int inIdDocument, string stFileName, string stFullFilePath, byte[] vaFileData, DateTime dtDateOfCreate, bool boDel )
      {
         // The single creation time fills all four fields. ToUniversalTime treats an Unspecified
         // or Local value as local time, so 10:00 on a UTC+3 server gives 07:00 UTC. AddFileWeb
         // stores CreatedAt, ModifiedAt and ModifiedUtc.
         var properties = new FileProperties { CreatedAt = dtDateOfCreate, ModifiedAt = dtDateOfCreate, CreatedUtc = dtDateOfCreate.ToUniversalTime(), ModifiedUtc = dtDateOfCreate.ToUniversalTime() };
         // Null data becomes an empty stream, so the file gets zero-length content instead of
         // failing.
         using var content = new MemoryStream( vaFileData ?? [] );
         // AddFileWeb reuses the project's work copy when one exists and otherwise adds a new one,
         // so both first upload and re-upload take this path.
         AddFileWeb( inIdDocument, new FilePath( stFullFilePath, stFileName ), properties, content );
      }

      /// <summary> Содержимое файла документа, каким его видит проект сеанса (без проекта — файл версии). </summary>
      public object GetFileById( int inIdDocument, string stFileName, string stFullFilePath )
      {
         var path = new FilePath( stFullFilePath, stFileName );
         // Unlike WorkCopy, Find does not demand a project, so reading works outside change mode.
         var file = Find( inIdDocument, path );
         if ( file == null )
            Error.ThrowFileNotRegistered( path.ToString() );
         // The work copy id is passed when the project has one, with the version file id
         // alongside. Either missing id goes as 0. Null content is reported as a file that cannot
         // be extracted.
         return DbLoodsmanSession.FILES_GetFileContent( db, file._ID_WORK ?? 0, file._ID_FILE ?? 0 ) ?? Error.ThrowCantExtractFile( path.ToString() );
      }

      public void RenameFileById( int inIdDocument, string stFileName, string stFullFilePath, string stNewFileName, string stNewFullFilePath ) =>
         Error.ThrowMethodNotSupported( "RenameFileById" );

      public string GetFileRegistrationName( string type, string product, string version, int docId, string filename, string localname ) =>
         Error.ThrowMethodNotSupported( "GetFileRegistrationName" );

      /// <summary>
      /// Регистрирует файл в документе inIdDocument, взятом в проект сеанса: новый пустой файл документа (содержимое приходит
      /// затем, как в <see cref="UpFileById"/>); файл, который у документа уже есть, — ошибка. Без документа (0) он сначала
      /// создаётся для объекта (тип, продукт, версия): тип документа — вариант использования интеграторов для расширения файла
      /// под типом объекта или ближайшим его предком (нет такого — ошибка), имя — имя файла без расширения; документ
      /// связывается с объектом связью, разрешённой между их типами, и берётся в проект. Ответ — идентификаторы созданных объектов.
      /// </summary>
      public object RegistrationOfFile( string stTypeName, string stProductName, string stVersionNumber, int inIdDocument, string stFileName, string stFullFilePath )
      {
         var path = new FilePath( stFullFilePath, stFileName );
         // Checked before any lookup, so nothing is created or linked outside a working project.
         if ( LockId == 0 )
            Error.ThrowOnlyChangeMode();
         // Holds only ids created by this call, so registering into an existing document returns
         // an empty array.
         var created = new List<int>();
         if ( inIdDocument == 0 )
         {
            var parent = DbLoodsmanSession.FILES_FindVersion( db, stTypeName, stProductName, stVersionNumber );
            if ( parent == 0 )
               Error.ThrowObjNotExists();
            // Path.GetExtension includes the dot, so "Shaft.dwg" asks for the rule of ".dwg", and
            // a name without an extension asks with an empty string. Only the first rule row is
            // used.
            DataRow rule = DbLoodsmanSession.FILES_GetFileDocumentRule( db, parent, Path.GetExtension( path.Filename ), Result.Table ).Rows.Cast<DataRow>().FirstOrDefault()
               ?? Error.ThrowObjNotDocument();
            // The document is named after the file without its extension, so "Shaft.dwg" gives
            // "Shaft".
            inIdDocument = _editObject.NewObjectEx( (string)rule["_DOC_TYPE"], Path.GetFileNameWithoutExtension( path.Filename ), null, null, 0 );
            created.Add( inIdDocument );
            // Links the parent to the new document with the rule's link type. The returned link id
            // is not needed here.
            _editObject.NewLink( parent, null, null, null, inIdDocument, null, null, null, null, null, null, (string)rule["_LINK_TYPE"] );
            // Must come before AddFileWeb, because WorkCopy rejects a document whose lock is not
            // this project.
            DbLoodsmanSession.FILES_AddToProject( db, LockId, inIdDocument, false );
         }
         else if ( Find( inIdDocument, path ) != null )
         {
            // Read only to name the document's type, product and version in the duplicate error.
            var document = DbLoodsmanSession.FILES_GetVersionLock( db, inIdDocument, q => q.ExecuteList() ).First();
            Error.ThrowFileAlreadyRegistered( path.ToString(), document._TYPE, document._PRODUCT, document._VERSION );
         }
         var now = DateTime.Now;
         // Stream.Null registers an empty file, with size 0 and a CRC-32 of 0. Content arrives
         // later through UpFileById.
         AddFileWeb( inIdDocument, path, new FileProperties { CreatedAt = now, ModifiedAt = now, ModifiedUtc = now.ToUniversalTime() }, Stream.Null );
         // The int[] is returned boxed as object.
         return created.ToArray();
      }

      public object ExtractFile( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, string stFileName, string stFullFilePath, int inParams ) =>
         Error.ThrowMethodNotSupported( "ExtractFile" );

      public object GetFileData( string stFileName, string stFullFilePath, int inPozition, int inCount, int inParams, out object inFileSize, out object inReadingByte, out object caCRC )
      {
         inFileSize = inReadingByte = caCRC = null;
         return Error.ThrowMethodNotSupported( "GetFileData" );
      }

      public object CheckFileName( string stFileName, string stFullFilePath ) => Error.ThrowMethodNotSupported( "CheckFileName" );

      public TableResult GetFileData2( string stFileName, string stFullFilePath, int inPozition, int inCount, int inParams ) =>
         Error.ThrowMethodNotSupported( "GetFileData2" );

      public TableResult GetInfoAboutFiles( string stFileIds ) => Error.ThrowMethodNotSupported( "GetInfoAboutFiles" );

      public DataTable GetInfoAboutFilesAsDataTable( string stFileIds, out Dictionary<int, PdmProjectFile> lockedFiles )
      {
         lockedFiles = null;
         return Error.ThrowMethodNotSupported( "GetInfoAboutFilesAsDataTable" );
      }

      public TableResult GetInfoAboutVersionsFiles( string stIds ) => Error.ThrowMethodNotSupported( "GetInfoAboutVersionsFiles" );

      public DataTable GetInfoAboutVersionsFilesAsDataTable( string stIds, out Dictionary<int, PdmProjectFile> lockedFiles )
      {
         lockedFiles = null;
         return Error.ThrowMethodNotSupported( "GetInfoAboutVersionsFilesAsDataTable" );
      }

      public object GetFileEx( string stTypeName, string stProductName, string stVersionNumber, string stFileName, string stFullFilePath, int boRetreivingMode ) =>
         Error.ThrowMethodNotSupported( "GetFileEx" );

      public object GetFileEx2( int idDocument, string fileName, string filePath, int retreivingMode ) => Error.ThrowMethodNotSupported( "GetFileEx2" );

      public object GetFileEx3( int docId, int versionId, string filename, string localname, int options ) => Error.ThrowMethodNotSupported( "GetFileEx3" );

      public TableResult GetChangedFileVersions( string name, string localname ) => Error.ThrowMethodNotSupported( "GetChangedFileVersions" );

      public TableResult GetTempFile( string name, string localname ) => Error.ThrowMethodNotSupported( "GetTempFile" );

      /// <summary> Файлы версий с этим именем и путём, с проектом (и его пользователем), где у файла есть рабочая копия. </summary>
      public TableResult CheckFileNameEx( string fileName, string localname )
      {
         var path = new FilePath( localname, fileName );
         // No project check happens here, so this works in any session.
         return DbLoodsmanSession.FILES_CheckFileName<TableResult>( db, path.Filename, path.Directory, MethodResult );
      }

      public int MoveFileToCache( string fileName, string localname ) => Error.ThrowMethodNotSupported( "MoveFileToCache" );

      public void ClearTempUserDir() => Error.ThrowMethodNotSupported( "ClearTempUserDir" );

      public PdmProjectFile RegisterFile( int documentId, FilePath localFilePath, FileProperties properties ) => Error.ThrowMethodNotSupported( "RegisterFile" );

      public PdmFile GetProperties( int documentId, FilePath localFilePath ) => Error.ThrowMethodNotSupported( "GetProperties" );

      public PdmFile GetProperties( int fileId ) => Error.ThrowMethodNotSupported( "GetProperties" );

      public PdmProjectFile? GetStatus( int fileId ) => Error.ThrowMethodNotSupported( "GetStatus" );

      public PdmProjectFile? GetStatus( int documentId, FilePath localFilePath ) => Error.ThrowMethodNotSupported( "GetStatus" );

      public List<PdmProjectFile?> GetStatus( FilePath localPath ) => Error.ThrowMethodNotSupported( "GetStatus" );

      public void ClearWorkFileStatus( int fileId ) => Error.ThrowMethodNotSupported( "ClearWorkFileStatus" );

      public PdmFile GetTempStatus( int fileId ) => Error.ThrowMethodNotSupported( "GetTempStatus" );

      public PdmFile GetTempStatus( int documentId, FilePath localFilePath ) => Error.ThrowMethodNotSupported( "GetTempStatus" );

      public List<PdmFile> GetTempStatus( FilePath filePath ) => Error.ThrowMethodNotSupported( "GetTempStatus" );

      public void ClearTempFileStatus( int fileId ) => Error.ThrowMethodNotSupported( "ClearTempFileStatus" );

      public void ClearTempFilesStatus( List<int> fileIds ) => Error.ThrowMethodNotSupported( "ClearTempFilesStatus" );

      public PdmProjectFile EnsureInProject( int documentId, FilePath localFilePath ) => Error.ThrowMethodNotSupported( "EnsureInProject" );

      public PdmProjectFile Update( int documentId, FilePath localFilePath, FileProperties newProperties ) => Error.ThrowMethodNotSupported( "Update" );

      public PdmProjectFile Update( PdmProjectFile file ) => Error.ThrowMethodNotSupported( "Update" );

      /// <summary> Удаляет файл документа в проекте; false, если такого файла нет. projectFile — файл, как он был. </summary>
      public bool Delete( int documentId, FilePath localFilePath, out PdmProjectFile projectFile )
      {
         // WorkCopy throws unless the document is checked out into this project. For a file that
         // exists only in the version, it first creates a work copy, so deletion always acts on a
         // work copy.
         var work = WorkCopy( documentId, localFilePath );
         // Read before the delete, so projectFile describes the file as it was.
         projectFile = work == 0 ? null : ProjectFile( documentId, work );
         if ( work == 0 )
            return false;
         DbLoodsmanSession.FILES_DeleteWorkFile( db, work );
         // Only the returned object is flagged. The database change is the work file deletion
         // above.
         projectFile.Status.IsDeleted = true;
         return true;
      }

      /// <summary> Переименовывает (перемещает) файл документа в проекте; originalFile — файл до переименования. </summary>
      public PdmProjectFile Rename( int documentId, FilePath oldFilePath, FilePath newFilePath, out PdmProjectFile originalFile )
      {
         var work = WorkCopy( documentId, oldFilePath );
         if ( work == 0 )
            Error.ThrowFileNotRegistered( oldFilePath.ToString() );
         // Captured before the rename, so the caller gets both the old and the new state.
         originalFile = ProjectFile( documentId, work );
         DbLoodsmanSession.FILES_RenameWorkFile( db, work, newFilePath.Filename, newFilePath.Directory );
         // The same work copy id is reloaded after the rename, giving the new name and directory.
         return ProjectFile( documentId, work );
      }

      /// <summary> Новый файл документа (или новое содержимое его файла) в проекте: содержимое из потока, его размер и CRC-32. </summary>
      public PdmProjectFile AddFileWeb( int idDocument, FilePath path, FileProperties fileProperties, Stream content )
      {
         using var buffer = new MemoryStream();
         // The whole stream is buffered, because size and checksum are computed over the complete
         // byte array.
         content.CopyTo( buffer );
         var data = buffer.ToArray();
         var work = WorkCopy( idDocument, path );
         if ( work == 0 )
            work = DbLoodsmanSession.FILES_AddWorkFile( db, LockId, idDocument, 0, path.Filename, path.Directory );
         // Crc32 uses the standard CRC-32, so the bytes of "123456789" hash to 0xCBF43926. Times
         // lose their kind through Plain before storage.
         DbLoodsmanSession.FILES_SetWorkFileContent( db, work, data, data.LongLength, System.IO.Hashing.Crc32.HashToUInt32( data ),
            Plain( fileProperties?.CreatedAt ), Plain( fileProperties?.ModifiedAt ), Plain( fileProperties?.ModifiedUtc ) );
         // Auditing happens only when the file tag is enabled, and only after the content write
         // has returned, so the packet is always marked successful.
         if ( Auditor.IsTagEnabled( Auditor.FileTag ) )
            Auditor.FileAccess( new FileAccessPacket( db.DatabaseName, db.UserCredential.Username )
            {
               Access = FileAccessType.Save, Version = Auditor.ResolveVersion( db, idDocument ), Filename = path.Filename, Localname = path.Directory, Successful = true
            } );
         return ProjectFile( idDocument, work );
      }

      /// <summary> The database keeps times as they are given (timestamp), whatever their kind. </summary>
      private static DateTime? Plain( DateTime? time ) => time is { } value ? DateTime.SpecifyKind( value, DateTimeKind.Unspecified ) : null;

      /// <summary> Файл документа, каким его видит проект сеанса; null, если его нет. </summary>
      private DtoFiles_FoundFile Find( int documentId, FilePath path ) =>
         DbLoodsmanSession.FILES_FindFile( db, LockId, documentId, path.Filename, path.Directory, q => q.ExecuteList() ).FirstOrDefault();

      /// <summary>
      /// Рабочая копия файла документа в проекте сеанса (из файла версии, если её ещё нет); 0, если такого файла нет.
      /// Документ должен быть взят в этот проект.
      /// </summary>
      private int WorkCopy( int documentId, FilePath path )
      {
         // A session without a project cannot hold work copies.
         if ( LockId == 0 )
            Error.ThrowOnlyChangeMode();
         // The version's lock row. No row means the document id does not exist.
         var lockInfo = DbLoodsmanSession.FILES_GetVersionLock( db, documentId, q => q.ExecuteList() ).FirstOrDefault();
         if ( lockInfo == null )
            Error.ThrowVersionNotFound( documentId );
         if ( lockInfo._ID_LOCK != LockId )
         {
            // A lock by another project names its owner in the error. An unlocked document falls
            // through to the change-mode error.
            if ( lockInfo._ID_LOCK != null )
               Error.ThrowObjInAnotherCheckOut( lockInfo._TYPE, lockInfo._PRODUCT, lockInfo._VERSION, lockInfo._USERNAME );
            Error.ThrowOnlyChangeMode();
         }
         var file = Find( documentId, path );
         // 0 is the "no such file" signal that Delete turns into false and Rename into an error.
         if ( file == null )
            return 0;
         // When the project has no work copy yet, the found row carries the version file id it is
         // copied from.
         return file._ID_WORK ?? DbLoodsmanSession.FILES_AddWorkFile( db, LockId, documentId, file._ID_FILE.Value, path.Filename, path.Directory );
      }

      /// <summary>
      /// Loads all project files of the document and picks the one with this work copy id. First
      /// throws if that id is absent.
      /// </summary>
      private PdmProjectFile ProjectFile( int documentId, int work ) =>
         CheckOutSystem.ToProjectFile( DbLoodsmanSession.FILES_GetProjectFiles( db, LockId, ConvertEx.ToBigEndian( [documentId] ), q => q.ExecuteList() )
            .First( f => f._ID == work ) );
   }
}

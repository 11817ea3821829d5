using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary>
   /// Файлы версий для выгрузки клиенту: файл версии (его содержимое хранится в базе данных, dt_objects.files) или его
   /// рабочая копия в проекте (Database/project_files.sql, <see cref="FileSystem"/>). История файлов не хранится, поэтому
   /// versionId не используется. Локальные каталоги, временные файлы и архивы клиента — не дело сервера с хранилищем
   /// в базе: эти члены не поддерживаются.
   /// </summary>
   internal class FileManager : ServiceComponentBase, IFileManager
   {
      public FileManager( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      /// <summary> Рабочая копия файла документа в проекте projectId; null, если её нет. </summary>
      public PdmProjectFile GetStatus( int projectId, int documentId, FilePath localPath )
      {
         var work = projectId == 0 ? null : Find( projectId, documentId, localPath )?._ID_WORK;
         return work == null ? null : CheckOutSystem.ToProjectFile( DbLoodsmanSession.FILES_GetProjectFiles( db, projectId,
            ConvertEx.ToBigEndian( [documentId] ), q => q.ExecuteList() ).First( f => f._ID == work ) );
      }

      /// <summary> Рабочий файл fileId проекта projectId; null, если его нет. </summary>
      public PdmProjectFile GetStatus( int projectId, int fileId ) =>
         DbLoodsmanSession.FILES_GetProjectFiles( db, projectId, null, q => q.ExecuteList() ).Where( f => f._ID == fileId )
            .Select( CheckOutSystem.ToProjectFile ).FirstOrDefault();

      /// <summary>
      /// Копии файлов новой версии (рабочие файлы проекта сеанса по их id) и файлы, с которых они сняты: файлы новой версии
      /// копируются в базе данных (PROC_CopyVersion), поэтому копия и её источник — один файл.
      /// </summary>
      public IEnumerable<(IPdmFile FromFile, IPdmFile ToFile)> GetCopyFilesInfo( IEnumerable<int> fileIds ) =>
         ( fileIds ?? [] ).Select( id => GetStatus( LockId, id ) ).Where( f => f != null ).Select( f => ((IPdmFile)f, (IPdmFile)f) );

      /// <summary> Файл версии documentId, как он сохранён (без рабочих копий); не зарегистрированный — ошибка. </summary>
      public PdmFile GetProperties( int projectId, int documentId, FilePath localPath )
      {
         DtoFiles_FoundFile file = Find( 0, documentId, localPath ) ?? Error.ThrowFileNotRegistered( localPath.ToString() );
         return new PdmFile
         {
            Id = file._ID_FILE ?? 0,
            DocumentId = documentId,
            Path = new FilePath( file._PATH, file._NAME ),
            Properties = new FileProperties
            {
               Size = file._SIZE,
               Checksum = file._CRC,
               CreatedAt = file._CREATED ?? default,
               ModifiedAt = file._MODIFIED ?? default,
               ModifiedUtc = file._MODIFIED_UTC ?? default
            }
         };
      }

      /// <summary> Файл версии; истина, если его надо выгрузить: локальной копии нет или её свойства другие. </summary>
      public bool PrepareForExtraction( int documentId, FilePath localPath, FileProperties localProperties, ExtractFileToTempOptions options, out PdmFile file, int? versionId = default )
      {
         file = GetProperties( 0, documentId, localPath );
         return !file.Properties.Equals( localProperties );
      }

      /// <summary>
      /// Файл документа, каким его видит проект сеанса: рабочая копия или файл версии (только для чтения, если версия
      /// не взята в этот проект); истина, если его надо выгрузить.
      /// </summary>
      public bool PrepareForExtraction( int documentId, FilePath localPath, FileProperties localProperties, ExtractFileToWorkOptions options, out PdmProjectFile file, int? versionId = default )
      {
         file = GetStatus( LockId, documentId, localPath );
         if ( file == null )
         {
            var stored = GetProperties( LockId, documentId, localPath );
            var lockId = DbLoodsmanSession.FILES_GetVersionLock( db, documentId, q => q.ExecuteList() ).FirstOrDefault()?._ID_LOCK;
            file = new PdmProjectFile( stored ) { ProjectId = LockId, IsReadOnly = LockId == 0 || lockId != LockId, Properties = stored.Properties };
         }
         return !file.Properties.Equals( localProperties );
      }

      /// <summary> Содержимое файла: рабочей копии с новым содержимым в проекте файла, иначе файла версии. </summary>
      public Stream Get( IPdmFile file )
      {
         DtoFiles_FoundFile found = Find( ( file as PdmProjectFile )?.ProjectId ?? 0, file.DocumentId, file.Path ) ?? Error.ThrowFileNotRegistered( file.Path.ToString() );
         byte[] content = DbLoodsmanSession.FILES_GetFileContent( db, found._ID_WORK ?? 0, found._ID_FILE ?? 0 ) ?? Error.ThrowCantExtractFile( file.Path.ToString() );
         if ( Auditor.IsTagEnabled( Auditor.FileTag ) )
            Auditor.FileAccess( new FileAccessPacket( db.DatabaseName, db.UserCredential.Username )
            {
               Access = FileAccessType.Load, Version = Auditor.ResolveVersion( db, file.DocumentId ), Filename = file.Path.Filename, Localname = file.Path.Directory, Successful = true
            } );
         return new MemoryStream( content, false );
      }

      private DtoFiles_FoundFile Find( int projectId, int documentId, FilePath path ) =>
         DbLoodsmanSession.FILES_FindFile( db, projectId, documentId, path.Filename, path.Directory, q => q.ExecuteList() ).FirstOrDefault();

      public string DriveLetter => Error.ThrowMethodNotSupported( "DriveLetter" );

      public string FileDir => Error.ThrowMethodNotSupported( "FileDir" );

      public string TempDir => Error.ThrowMethodNotSupported( "TempDir" );

      public string UserDir => Error.ThrowMethodNotSupported( "UserDir" );

      public PdmFile Add( PdmFile file, int? versionId = default ) => Error.ThrowMethodNotSupported( "Add" );

      public PdmProjectFile Add( PdmProjectFile file, int? versionId = default ) => Error.ThrowMethodNotSupported( "Add" );

      public void AuditDeletion( int projectId, IPdmFile file, DocumentFileStoreItemKey key, Exception error = null ) => Error.ThrowMethodNotSupported( "AuditDeletion" );

      public void AuditSaving( int projectId, IPdmFile file, DocumentFileStoreItemKey key, Exception error = null ) => Error.ThrowMethodNotSupported( "AuditSaving" );

      public PdmProjectFile Delete( PdmProjectFile file ) => Error.ThrowMethodNotSupported( "Delete" );

      public void DeleteFromArchive( FileArchiveObjectId entryId, long size ) => Error.ThrowMethodNotSupported( "DeleteFromArchive" );

      public void DeleteFromArchive( FileArchiveObjectId entryId ) => Error.ThrowMethodNotSupported( "DeleteFromArchive" );

      public void DeleteUnusedLocalDir( string localname, string userFileDir = null ) => Error.ThrowMethodNotSupported( "DeleteUnusedLocalDir" );

      public IEnumerable<PdmProjectFile> GetCheckOutFiles( int projectId, ICollection<int> documents = null ) => Error.ThrowMethodNotSupported( "GetCheckOutFiles" );

      public IEnumerable<PdmProjectFile> GetFileVersions( FilePath localFilePath ) => Error.ThrowMethodNotSupported( "GetFileVersions" );

      public void RemoveUserCheckOutFiles( IEnumerable<int> filesIds ) => Error.ThrowMethodNotSupported( "RemoveUserCheckOutFiles" );

      public void SaveWeb( IPdmFile file, Stream content ) => Error.ThrowMethodNotSupported( "SaveWeb" );

      public PdmProjectFile SetReadOnly( PdmProjectFile file, bool value ) => Error.ThrowMethodNotSupported( "SetReadOnly" );

      public void SetupPrivateFolders( byte[] userSid ) => Error.ThrowMethodNotSupported( "SetupPrivateFolders" );

      public PdmProjectFile Update( PdmProjectFile file ) => Error.ThrowMethodNotSupported( "Update" );

      public PdmProjectFile RegisterWeb( int projectId, int documentId, FilePath localPath, FileProperties properties ) => Error.ThrowMethodNotSupported( "RegisterWeb" );

      public PdmSecondaryViewFile Save( (int DocumentId, string DocumentType, FileProperties Content) inputView, Stream content, out ICollection<(FileArchiveObjectId Id, long Size)> outdatedContent )
      {
         outdatedContent = null;
         return Error.ThrowMethodNotSupported( "Save" );
      }
   }
}

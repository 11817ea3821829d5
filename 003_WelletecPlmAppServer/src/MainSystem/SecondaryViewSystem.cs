using System;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Вторичные виды документов (версий): каждое сохранение вида — ревизия документа, аннотация пользователя — строка
   /// ревизии, которую он аннотировал; записи и содержимое хранятся в базе данных (Database/secondaryviews.sql).
   /// Пользователь может захватить вид документа, пока аннотирует его. У связи один вид, записываемый заново; представление
   /// бизнес-объекта с кодом — последняя ревизия вида версии с этим типом файла (расширением).
   /// </summary>
   internal class SecondaryViewSystem : ServiceComponentBase, ISecondaryViewContract, ISecondaryViewSystem
   {
      private readonly IFileContract _files;

      public SecondaryViewSystem( DbSessionProvider dbSessionProvider, IFileContract files )
         : base( dbSessionProvider )
      {
         _files = files;
      }

      /// <summary> Захватывает вид документа для пользователя сеанса (занятый другим — ошибка) или освобождает его захват. </summary>
      public void SetViewLock( int inIdDocument, bool boLock ) => DbLoodsmanSession.ALTV_SetViewLock( db, inIdDocument, boLock );

      /// <summary> Новая ревизия вида документа из файла fileName сервера. </summary>
      public void SaveSecondaryView( int docId, string fileName ) => SaveFile( docId, 0, fileName );

      /// <summary> Новая ревизия вида документа с содержимым из потока; ответ — её запись. </summary>
      public PdmSecondaryViewFile SaveSecondaryView( int docId, string fileName, FileProperties properties, Stream content )
      {
         using var buffer = new MemoryStream();
         content.CopyTo( buffer );
         return GetRevision( Save( docId, 0, fileName, buffer.ToArray(), properties ) );
      }

      /// <summary> Аннотация пользователя сеанса к последней ревизии вида документа из файла fileName сервера. </summary>
      public void SaveAnnotationFile( int docId, string fileName ) => SaveFile( docId, Root( docId ), fileName );

      /// <summary> Аннотация пользователя сеанса к ревизии revisionId (к её виду, если это аннотация) из файла filename сервера. </summary>
      public void UpdateAnnotationFile( int revisionId, string filename )
      {
         PdmSecondaryViewFile revision = GetRevision( revisionId ) ?? Error.ThrowFileNotExists( "ревизия вторичного вида " + revisionId );
         SaveFile( revision.DocumentId, revisionId, filename );
      }

      /// <summary> Ревизии вида документа и аннотации к ним (_PARENT_ID — аннотированная ревизия). </summary>
      public TableResult GetSecondaryViewRevisions( int docId ) =>
         DbLoodsmanSession.PROC_GetAltViewTree<TableResult>( db, docId, LockId, MethodResult );

      /// <summary> Последние ревизии видов документов ids (_REVISION_ID, _DOC_ID, _EXT). </summary>
      public TableResult GetInfoAboutSecondaryViews( int[] ids ) =>
         DbLoodsmanSession.ALTV_GetInfoAboutViews<TableResult>( db, ConvertEx.ToBigEndian( ids ?? [] ), MethodResult );

      public void DelSecondaryViewRevision( int docId, int revisionId ) => DeleteSecondaryViewRevision( docId, revisionId );

      /// <summary> Удаляет ревизию документа (вид — вместе с аннотациями к нему). </summary>
      public void DeleteSecondaryViewRevision( int documentId, int revisionId ) =>
         DbLoodsmanSession.PROC_DropAltView( db, documentId, revisionId, LockId, q => q.ExecuteList() );

      /// <summary>
      /// Новая ревизия вида документа file.DocumentId (с file.LinkId — вид этой связи, записываемый заново) из файла документа
      /// file.Path, каким его видит проект сеанса.
      /// </summary>
      public void SaveSecondaryView( PdmSecondaryViewFile file )
      {
         if ( Save( file.DocumentId, 0, file.Path.Filename, FileContent( file ), file.Properties, file.LinkId ) == 0 )
            Error.ThrowLinkNotExists( file.LinkId );
      }

      /// <summary> Аннотация пользователя сеанса к последней ревизии вида документа file.DocumentId из его файла file.Path. </summary>
      public void SaveAnnotationFile( PdmSecondaryViewFile file ) =>
         Save( file.DocumentId, Root( file.DocumentId ), file.Path.Filename, FileContent( file ), file.Properties );

      /// <summary> Аннотация пользователя сеанса к ревизии file.Id из файла file.Path документа file.DocumentId. </summary>
      public void UpdateAnnotationFile( PdmSecondaryViewFile file )
      {
         PdmSecondaryViewFile revision = GetRevision( file.Id ) ?? Error.ThrowFileNotExists( "ревизия вторичного вида " + file.Id );
         Save( revision.DocumentId, file.Id, file.Path.Filename, FileContent( file ), file.Properties );
      }

      /// <summary> Вид связи; null, если его нет. </summary>
      public PdmSecondaryViewFile GetLinkSecondaryView( int linkId ) => LinkView( linkId, 0 );

      /// <summary> Вид связи по его идентификатору; null, если его нет. </summary>
      public PdmSecondaryViewFile GetLinkSecondaryViewById( int inId ) => LinkView( 0, inId );

      /// <summary> Представление бизнес-объекта (версии) с кодом — последняя ревизия его вида с этим типом файла; null, если её нет. </summary>
      public PdmSecondaryViewFile GetBoPresentation( int versionId, string presentation )
      {
         var id = DbLoodsmanSession.ALTV_GetBoPresentation( db, versionId, presentation );
         return id == 0 ? null : GetRevision( id );
      }

      public PdmSecondaryViewFile GetBoPresentation( int inId ) => GetRevision( inId );

      /// <summary> Последняя ревизия вида документа; null, если вида нет. </summary>
      public PdmSecondaryViewFile GetRoot( int documentId )
      {
         var root = DbLoodsmanSession.ALTV_GetRootView( db, documentId );
         return root == 0 ? null : GetRevision( root );
      }

      /// <summary> Ревизия вида (или аннотация) с её файлом; null, если её нет. </summary>
      public PdmSecondaryViewFile GetRevision( int revisionId )
      {
         var row = DbLoodsmanSession.PROC_GetAltViewInfoById( db, revisionId, LockId, q => q.ExecuteList() ).FirstOrDefault();
         return row == null ? null : new PdmSecondaryViewFile
         {
            Id = row._ID,
            DocumentId = row._ID_VERSION,
            Path = new FilePath( "", row._NAME ),
            Properties = Properties( row._SIZE, row._CRC, row._CREATED, row._MODIFIED, row._MODIFIED_UTC )
         };
      }

      private PdmSecondaryViewFile LinkView( int link, int id )
      {
         var row = DbLoodsmanSession.ALTV_GetLinkView( db, link, id, q => q.ExecuteList() ).FirstOrDefault();
         return row == null ? null : new PdmSecondaryViewFile
         {
            Id = row._ID,
            LinkId = row._ID_LINK,
            Path = new FilePath( "", row._NAME ),
            Properties = Properties( row._SIZE, row._CRC, row._CREATED, row._MODIFIED, row._MODIFIED_UTC )
         };
      }

      private static FileProperties Properties( long size, long? crc, DateTime? created, DateTime? modified, DateTime? modifiedUtc ) => new()
      {
         Size = size,
         Checksum = crc,
         CreatedAt = created ?? default,
         ModifiedAt = modified ?? default,
         CreatedUtc = created?.ToUniversalTime() ?? default,
         ModifiedUtc = modifiedUtc ?? default
      };

      /// <summary> Содержимое ревизии; null, если его нет. </summary>
      internal byte[] GetContent( int revisionId ) =>
         DbLoodsmanSession.PROC_GetAltViewContentById( db, revisionId, LockId, q => q.ExecuteList() ).FirstOrDefault()?._CONTENT;

      /// <summary> Содержимое вида связи; null, если его нет. </summary>
      internal byte[] GetLinkContent( int id ) =>
         DbLoodsmanSession.PROC_GetLinkAltViewContentById( db, id, q => q.ExecuteList() ).FirstOrDefault()?._CONTENT;

      /// <summary> Последняя ревизия вида документа; нет вида — ошибка. </summary>
      private int Root( int documentId )
      {
         var root = DbLoodsmanSession.ALTV_GetRootView( db, documentId );
         return root != 0 ? root : Error.ThrowFileNotExists( "вторичный вид документа " + documentId );
      }

      /// <summary> Содержимое файла документа, каким его видит проект сеанса (<see cref="FileSystem.GetFileById"/>). </summary>
      private byte[] FileContent( PdmSecondaryViewFile file ) =>
         (byte[])_files.GetFileById( file.DocumentId, file.Path.Filename, file.Path.Directory );

      private void SaveFile( int documentId, int parent, string fileName )
      {
         var info = new FileInfo( fileName );
         if ( !info.Exists )
            Error.ThrowFileNotExists( fileName );
         var properties = new FileProperties { CreatedAt = info.CreationTime, ModifiedAt = info.LastWriteTime, ModifiedUtc = info.LastWriteTimeUtc };
         Save( documentId, parent, info.Name, File.ReadAllBytes( fileName ), properties );
      }

      /// <summary>
      /// Ревизия вида документа (или аннотация), а с link — вид этой связи (0, если связи нет). Размер и CRC-32 — по
      /// содержимому; время, которое не задано, — время сохранения.
      /// </summary>
      private int Save( int documentId, int parent, string name, byte[] data, FileProperties properties, int link = 0 )
      {
         var now = DateTime.Now;
         DateTime Given( DateTime? time, DateTime instead ) => DateTime.SpecifyKind( time is { } t && t != default ? t : instead, DateTimeKind.Unspecified );
         var (crc, created, modified, modifiedUtc) = ( System.IO.Hashing.Crc32.HashToUInt32( data ), Given( properties?.CreatedAt, now ),
            Given( properties?.ModifiedAt, now ), Given( properties?.ModifiedUtc, now.ToUniversalTime() ) );
         return link != 0
            ? DbLoodsmanSession.ALTV_SaveLinkView( db, link, name, data, data.LongLength, crc, created, modified, modifiedUtc )
            : DbLoodsmanSession.ALTV_SaveView( db, documentId, parent, name, data, data.LongLength, crc, created, modified, modifiedUtc );
      }

      // Ничто в программе их не вызывает, и что они отдают (путь к файлу на сервере, файлы нескольких представлений), в коде не показано.
      public string GetLinkSecondaryViewFile( int linkId ) => Error.ThrowMethodNotSupported( "GetLinkSecondaryViewFile" );

      public TableResult GetBOPresentationFiles( int versionId, string presentationIds ) => Error.ThrowMethodNotSupported( "GetBOPresentationFiles" );

      public string GetOccurrenceSecondaryViewFile( int occurrenceId ) => Error.ThrowMethodNotSupported( "GetOccurrenceSecondaryViewFile" );

      // Ничто в программе их не вызывает, и их поведение (файлы клиента, разметка, старые формы) в коде не показано.
      public void SaveAnnotates( int inIdDocument, bool boUnLock ) => Error.ThrowMethodNotSupported( "SaveAnnotates" );

      public object GetAnnotationFile( int inIdDocument ) => Error.ThrowMethodNotSupported( "GetAnnotationFile" );

      public object GetSecondaryViewFileName( int inIdDocument ) => Error.ThrowMethodNotSupported( "GetSecondaryViewFileName" );

      public object FindSecondaryView( int inFileId ) => Error.ThrowMethodNotSupported( "FindSecondaryView" );

      public void DelSecondaryView( int inIdDocument ) => Error.ThrowMethodNotSupported( "DelSecondaryView" );

      public int SaveMarkedSecondaryView( int docId, string fileName, string pattern ) => Error.ThrowMethodNotSupported( "SaveMarkedSecondaryView" );

      public void SetSecondaryViewMarkingBy( int revisionId, string pattern ) => Error.ThrowMethodNotSupported( "SetSecondaryViewMarkingBy" );

      public void SaveSecondaryViewEx( int docId, string fileName ) => Error.ThrowMethodNotSupported( "SaveSecondaryViewEx" );

      public string GetSecondaryViewRevisionFile( int revisionId ) => Error.ThrowMethodNotSupported( "GetSecondaryViewRevisionFile" );

      public void DelAnnotation( int docId ) => Error.ThrowMethodNotSupported( "DelAnnotation" );

      public int GetViewLock( int docId ) => Error.ThrowMethodNotSupported( "GetViewLock" );

      public object ExtractSV( int inIdDocument, out object stFileName, out object stFullFilePath, out object inSize )
      {
         stFileName = stFullFilePath = inSize = null;
         return Error.ThrowMethodNotSupported( "ExtractSV" );
      }

      public TableResult ExtractSV2( int inIdDocument ) => Error.ThrowMethodNotSupported( "ExtractSV2" );

      public PdmSecondaryViewFile GetAnnotation( int documentId ) => Error.ThrowMethodNotSupported( "GetAnnotation" );

      public int SaveMarkedSecondaryView( PdmSecondaryViewFile file, string pattern ) => Error.ThrowMethodNotSupported( "SaveMarkedSecondaryView" );

      public void DeleteAnnotation( int documentId ) => Error.ThrowMethodNotSupported( "DeleteAnnotation" );

      public void DeleteSecondaryView( int documentId ) => Error.ThrowMethodNotSupported( "DeleteSecondaryView" );

      public int InsUpdAltView( int docId, string filename, int altViewNumb, int annotationNumb, DateTime dateOfCreate, string authorName,
         string authorFullName, string state, string pattern ) => Error.ThrowMethodNotSupported( "InsUpdAltView" );

      public int InsUpdAltView( PdmSecondaryViewFile file, int altViewNumb, int annotationNumb, DateTime dateOfCreate, string authorName,
         string authorFullName, string state, string pattern ) => Error.ThrowMethodNotSupported( "InsUpdAltView" );

      public PdmSecondaryViewFile Save( (int Id, string fileName, FileProperties props) inputView, Stream stream ) => Error.ThrowMethodNotSupported( "Save" );
   }
}

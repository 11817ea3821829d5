using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Рабочие проекты (check-out) пользователей: проект создаётся, сеанс подключается к нему, в него берутся версии
   /// объектов (версия — не более чем в одном проекте), файлы версий меняются в нём рабочими копиями
   /// (<see cref="FileSystem"/>); Submit записывает их в файлы версий, Cancel отбрасывает, Reset освобождает версию.
   /// Имя проекта — его номер.
   /// </summary>
   internal class CheckOutSystem : ServiceComponentBase, ICheckOutContract
   {
      public CheckOutSystem( DbSessionProvider dbSessionProvider )
         : base( dbSessionProvider )
      {
      }

      public void SetAccess( string stAccess ) => Error.ThrowMethodNotSupported( "SetAccess" );

      /// <summary>
      /// Новый проект пользователя сеанса; названная версия (тип, продукт, версия) становится его корнем. Ответ — имя проекта.
      /// </summary>
      public object CheckOut( string stTypeName, string stProductName, string stVersionNumber, int inMode )
      {
         var project = DbLoodsmanSession.FILES_CreateProject( db, null );
         if ( !string.IsNullOrEmpty( stTypeName ) )
         {
            var version = DbLoodsmanSession.FILES_FindVersion( db, stTypeName, stProductName, stVersionNumber );
            if ( version == 0 )
               Error.ThrowObjNotExists();
            AddToProject( project, version, true );
         }
         if ( Auditor.IsTagEnabled( Auditor.CheckoutTag ) )
            Auditor.CreateCheckout( new CreateCheckoutPacket( db.DatabaseName, db.UserCredential.Username ) { LockId = project } );
         return project.ToString();
      }

      public object ConnectToCheckOut( string stCheckOutName, string stDBName )
      {
         var project = Existing( stCheckOutName );
         ClientSession.LockId = project;
         return 1;
      }

      public void DisconnectCheckOut( string stCheckOutName, string stDBName )
      {
         if ( LockId != 0 && LockId.ToString() == stCheckOutName )
            ClientSession.LockId = 0;
      }

      public TableResult SaveChanges( string stCheckOutName, string stDBName, out object errCode, out object errMsg )
      {
         errCode = errMsg = null;
         return Error.ThrowMethodNotSupported( "SaveChanges" );
      }

      /// <summary>
      /// Отбрасывает изменения проекта и закрывает его (<see cref="Cancel"/> без сохранения контекста), его рабочие копии
      /// удаляются. Ответ — -1: изменения отменены во всех объектах проекта.
      /// </summary>
      public object CancelCheckOut( string stCheckOutName, string stDBName )
      {
         Cancel( stDBName, stCheckOutName, false, out var files );
         CleanUpWeb( files.Select( f => f.Id ).Distinct().ToList() );
         return -1;
      }

      public TableResult CheckIn( string stCheckOutName, string stDBName, out object errCode, out object errMsg )
      {
         errCode = errMsg = null;
         return Error.ThrowMethodNotSupported( "CheckIn" );
      }

      public TableResult CheckIn2( string stCheckOutName, string stDBName, out object errCode, out object errMsg )
      {
         errCode = errMsg = null;
         return Error.ThrowMethodNotSupported( "CheckIn2" );
      }

      /// <summary> Имя проекта, к которому подключён сеанс; пустая строка, если ни к какому. </summary>
      public object CurrentCheckOut => LockId == 0 ? string.Empty : LockId.ToString();

      public void RenameCheckout( string checkoutName, string comment ) =>
         DbLoodsmanSession.FILES_RenameProject( db, Convert.ToInt32( checkoutName ), comment );

      /// <summary> Берёт версию в проект, к которому подключён сеанс. </summary>
      public void AddToCheckOut( int inIdVersion, bool boIsRoot )
      {
         if ( LockId == 0 )
            Error.ThrowOnlyChangeMode();
         AddToProject( LockId, inIdVersion, boIsRoot );
      }

      public object UnlockObject( string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams ) =>
         Error.ThrowMethodNotSupported( "UnlockObject" );

      /// <summary> inParams: 0 версии проекта сеанса, 1 — проектов других пользователей, 2 — все взятые в проекты (_ID_VERSION). </summary>
      public TableResult GetLockedObjects( int inParams ) =>
         DbLoodsmanSession.FILES_GetLockedObjects<TableResult>( db, LockId, inParams, MethodResult );

      public TableResult PartialSaveChanges( string checkout, string dbName, bool keepLocked, int[] objectIds, int options, out object errCode, out object errMsg )
      {
         errCode = errMsg = null;
         return Error.ThrowMethodNotSupported( "PartialSaveChanges" );
      }

      public TableResult SaveChanges2( string stCheckOutName, string stDBName, out object errCode, out object errMsg )
      {
         errCode = errMsg = null;
         return Error.ThrowMethodNotSupported( "SaveChanges2" );
      }

      public object CancelCheckOut2( string stCheckOutName, string stDBName ) => Error.ThrowMethodNotSupported( "CancelCheckOut2" );

      /// <summary>
      /// Отбрасывает изменения проекта: его версии освобождаются; без keepContext проект закрывается (и сеанс отключается от
      /// него). affectedFiles — рабочие копии проекта. Несуществующий проект — ошибка.
      /// </summary>
      public bool Cancel( string database, string projectId, bool keepContext, out List<PdmProjectFile> affectedFiles )
      {
         var project = Existing( projectId );
         affectedFiles = DbLoodsmanSession.FILES_CancelProject( db, project, keepContext, q => q.ExecuteList() ).Select( ToProjectFile ).ToList();
         if ( !keepContext && LockId == project )
            ClientSession.LockId = 0;
         if ( Auditor.IsTagEnabled( Auditor.CheckoutTag ) )
            Auditor.CancelCheckout( new CancelCheckoutPacket( db.DatabaseName, db.UserCredential.Username ) { LockId = project } );
         return true;
      }

      public void CleanUp( ICollection<int> files ) => Error.ThrowMethodNotSupported( "CleanUp" );

      /// <summary> Убирает рабочие копии файлов из проектов. </summary>
      public void CleanUpWeb( ICollection<int> files ) =>
         DbLoodsmanSession.FILES_DeleteProjectFiles( db, ConvertEx.ToBigEndian( ( files ?? [] ).ToArray() ) );

      /// <summary> Те из объектов, что в проекте, и с Through — взятые в него объекты ниже их по связям. </summary>
      public List<int> GetSavedObjects( string projectId, List<int> objects, CheckOutOptions scope ) =>
         DbLoodsmanSession.FILES_GetSavedObjects( db, Convert.ToInt32( projectId ), ConvertEx.ToBigEndian( ( objects ?? [] ).ToArray() ),
            scope.HasFlag( CheckOutOptions.Through ), q => q.ExecuteReader( ReadIds ) );

      public List<PdmProjectFile> GetFiles( int projectId ) => GetFiles( projectId, [] );

      public List<PdmProjectFile> GetFiles( int projectId, int[] documentIds ) =>
         DbLoodsmanSession.FILES_GetProjectFiles( db, projectId, ConvertEx.ToBigEndian( documentIds ?? [] ), q => q.ExecuteList() )
            .Select( ToProjectFile ).ToList();

      public List<PdmProjectFile> GetModifiedFiles( int projectId ) => Error.ThrowMethodNotSupported( "GetModifiedFiles" );

      public List<PdmProjectFile> GetModifiedFiles( int projectId, int[] documentIds ) => Error.ThrowMethodNotSupported( "GetModifiedFiles" );

      public List<PdmProjectFile> Submit( string database, string projectId, ICollection<int> files, ProjectSubmitOptions options ) =>
         Submit( database, projectId, null, files, options );

      /// <summary>
      /// Записывает изменения проекта (объектов objects; всех, если их нет) в файлы версий: удаления, переименования и новое
      /// содержимое файлов files. С Finalize объекты покидают проект, а проект без объектов закрывается; без
      /// ContinueCurrentWork сеанс отключается от проекта. Ответ — записанные рабочие копии.
      /// </summary>
      public List<PdmProjectFile> Submit( string database, string projectId, ICollection<int> objects, ICollection<int> files, ProjectSubmitOptions options )
      {
         var project = Convert.ToInt32( projectId );
         var written = DbLoodsmanSession.FILES_SubmitProject( db, project, ConvertEx.ToBigEndian( ( objects ?? [] ).ToArray() ),
            ConvertEx.ToBigEndian( ( files ?? [] ).ToArray() ), options.HasFlag( ProjectSubmitOptions.Finalize ), q => q.ExecuteList() );
         if ( !options.HasFlag( ProjectSubmitOptions.ContinueCurrentWork ) && LockId == project )
            ClientSession.LockId = 0;
         if ( Auditor.IsTagEnabled( Auditor.CheckoutTag ) )
            Auditor.CheckIn( new SaveCheckoutPacket( db.DatabaseName, db.UserCredential.Username )
            {
               LockId = project,
               ReturnCheckout = options.HasFlag( ProjectSubmitOptions.Finalize ),
               Changes = Auditor.ResolveVersions( db, written.Select( f => f._ID_VERSION ).Distinct() )
                  .Select( v => new SaveCheckoutPacket.ObjectChange { Access = EntityAccessType.Write, Version = v } ).ToArray()
            } );
         return written.Select( ToProjectFile ).ToList();
      }

      /// <summary> Освобождает версию (с Through — и версии ниже её по связям) из её проекта; ответ — их рабочие копии. </summary>
      public List<PdmProjectFile> Reset( int objectId, Scope scope ) =>
         DbLoodsmanSession.FILES_ResetVersion( db, objectId, scope == Scope.Through, q => q.ExecuteList() ).Select( ToProjectFile ).ToList();

      /// <summary> Номер проекта с этим именем; проекта нет — ошибка. </summary>
      private int Existing( string name )
      {
         var project = Convert.ToInt32( name );
         if ( DbLoodsmanSession.FILES_GetProjects( db, project, null, q => q.ExecuteList() ).Count == 0 )
            Error.ThrowCheckOutNotExists( project );
         return project;
      }

      /// <summary> Версия берётся в проект, если она есть и не взята в другой. </summary>
      private void AddToProject( int project, int version, bool isRoot )
      {
         var lockInfo = DbLoodsmanSession.FILES_GetVersionLock( db, version, q => q.ExecuteList() ).FirstOrDefault();
         if ( lockInfo == null )
            Error.ThrowVersionNotFound( version );
         if ( lockInfo._ID_LOCK != null && lockInfo._ID_LOCK != project )
            Error.ThrowObjInAnotherCheckOut( lockInfo._TYPE, lockInfo._PRODUCT, lockInfo._VERSION, lockInfo._USERNAME );
         DbLoodsmanSession.FILES_AddToProject( db, project, version, isRoot );
      }

      private static List<int> ReadIds( System.Data.IDataReader reader )
      {
         var ids = new List<int>();
         while ( reader.Read() )
            ids.Add( Convert.ToInt32( reader.GetValue( 0 ) ) );
         return ids;
      }

      internal static PdmProjectFile ToProjectFile( DtoFiles_ChangedFile file ) =>
         new( new PdmFile { Id = file._ID, DocumentId = file._ID_VERSION, Path = new FilePath( file._PATH, file._NAME ) } );

      internal static PdmProjectFile ToProjectFile( DtoFiles_ProjectFile file )
      {
         var properties = new FileProperties
         {
            Size = file._SIZE,
            Checksum = file._CRC,
            CreatedAt = file._CREATED ?? default,
            ModifiedAt = file._MODIFIED ?? default,
            ModifiedUtc = file._MODIFIED_UTC ?? default
         };
         return new PdmProjectFile( new PdmFile { Id = file._ID, DocumentId = file._ID_VERSION, Path = new FilePath( file._PATH, file._NAME ), Properties = properties } )
         {
            ProjectId = file._ID_PROJECT,
            NewPath = file._NEW_NAME == null ? null : new FilePath( file._NEW_PATH, file._NEW_NAME ),
            IsReadOnly = file._READONLY != 0,
            Properties = properties,
            Status = new PdmProjectFile.FileStatus { IsNew = file._IS_NEW != 0, IsDeleted = file._IS_DELETED != 0 }
         };
      }
   }
}

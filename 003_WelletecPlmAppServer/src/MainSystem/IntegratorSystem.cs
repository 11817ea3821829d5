using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Интеграторы: адрес сервиса интегратора (секция IntegratorService) и статусы файлов документов связей в сценариях
   /// использования интеграторов.
   /// </summary>
   internal class IntegratorSystem : ServiceComponentBase, IIntegratorContract
   {
      private readonly IntegratorServiceOptions _options;

      public IntegratorSystem( DbSessionProvider dbSessionProvider, IntegratorServiceOptions options )
         : base( dbSessionProvider )
      {
         _options = options;
      }

      public string GetIntegratorServiceUrl() => _options.ToString();

      public void SetFileStatus( int inIdLink, int inIdFile, int inIdUseCase, int inStatus ) =>
         DbLoodsmanSession.PROC_SetFileStatus( db, inIdLink, inIdFile, inIdUseCase, inStatus );

      public TableResult GetFileStatus( int inIdLink, int inIdFile, int inIdUseCase ) =>
         DbLoodsmanSession.PROC_GetFileStatus<TableResult>( db, inIdLink, inIdFile, inIdUseCase, MethodResult );

      /// <summary> Файлы, которым пользователь сессии дал этот статус. </summary>
      public TableResult GetOpenedFiles( int inStatus ) => DbLoodsmanSession.PROC_GetOpenedFiles<TableResult>( db, inStatus, MethodResult );

      // Блокировок (check-out) программа не хранит; что выбирает маска данных и что делает устаревшее обновление
      // документа, в коде не показано.
      public TableResult GetEditedDocuments( string stCheckOutName, string stDBName ) => Error.ThrowMethodNotSupported( "GetEditedDocuments" );

      public byte[] GetDataByMask( int inObj, byte[] vaMask ) => Error.ThrowMethodNotSupported( "GetDataByMask" );

      public TableResult RefreshDocumentData( int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode ) =>
         Error.ThrowMethodNotSupported( "RefreshDocumentData" );

      public TableResult RefreshDocumentData( int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode,
         Dictionary<FilePath, PdmFile>? filesMetadata ) =>
         Error.ThrowMethodNotSupported( "RefreshDocumentData" );
   }
}

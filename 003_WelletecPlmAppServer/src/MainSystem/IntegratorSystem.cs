using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.CommonModel;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// Интеграторы: адрес сервиса интегратора (секция IntegratorService), статусы файлов документов связей в сценариях
   /// использования интеграторов, документы, изменённые в рабочем проекте, данные объектов по маске и обновление документа.
   /// </summary>
   internal class IntegratorSystem : ServiceComponentBase, IIntegratorContract
   {
      private readonly IntegratorServiceOptions _options;
      private readonly IFileContract _files;
      private readonly IEditObjectContract _editObject;

      public IntegratorSystem( DbSessionProvider dbSessionProvider, IntegratorServiceOptions options, IFileContract files, IEditObjectContract editObject )
         : base( dbSessionProvider )
      {
         _options = options;
         _files = files;
         _editObject = editObject;
      }

      public string GetIntegratorServiceUrl() => _options.ToString();

      public void SetFileStatus( int inIdLink, int inIdFile, int inIdUseCase, int inStatus ) =>
         DbLoodsmanSession.PROC_SetFileStatus( db, inIdLink, inIdFile, inIdUseCase, inStatus );

      public TableResult GetFileStatus( int inIdLink, int inIdFile, int inIdUseCase ) =>
         DbLoodsmanSession.PROC_GetFileStatus<TableResult>( db, inIdLink, inIdFile, inIdUseCase, MethodResult );

      /// <summary> Файлы, которым пользователь сессии дал этот статус. </summary>
      public TableResult GetOpenedFiles( int inStatus ) => DbLoodsmanSession.PROC_GetOpenedFiles<TableResult>( db, inStatus, MethodResult );

      /// <summary>
      /// Файлы со статусом, изменённые рабочим проектом (пустое имя — проектом сеанса) в документах их связей, которые проект
      /// держит; столбцы — как у <see cref="GetOpenedFiles"/>. Несуществующий проект — ошибка.
      /// </summary>
      public TableResult GetEditedDocuments( string stCheckOutName, string stDBName )
      {
         var project = string.IsNullOrEmpty( stCheckOutName ) ? LockId : Convert.ToInt32( stCheckOutName );
         if ( project != 0 && DbLoodsmanSession.FILES_GetProjects( db, project, null, q => q.ExecuteList() ).Count == 0 )
            Error.ThrowCheckOutNotExists( project );
         return DbLoodsmanSession.PROC_GetEditedDocuments<TableResult>( db, project, MethodResult );
      }

      /// <summary>
      /// Данные объекта inObj по маске (сериализованной модели): первый объект маски — сам объект, каждое его свойство
      /// называет значение, которое отдать (TYPE, PRODUCT, VERSION, STATE или атрибут), каждая его связь — тип связи (с
      /// INVERSE — вверх), по которой объекты, видимые пользователю, отдаются, как просит дочерний объект маски, со
      /// свойствами связи (QUANTITY_MIN, QUANTITY, атрибуты связи). Ответ — заполненная модель со свойствами модели маски.
      /// Объект, которого пользователь не видит, — ошибка.
      /// </summary>
      public byte[] GetDataByMask( int inObj, byte[] vaMask )
      {
         var mask = ModelSerializer.Deserialize( vaMask );
         var result = new Model();
         result.Properties.AddRange( mask.Properties.Select( p => new Property( p.Name, p.Value ) ) );
         if ( mask.Objects.Count == 0 )
            Error.ThrowInvalidArgument();
         Fill( result, mask.Objects[0], inObj, [] );
         return ModelSerializer.Serialize( result );
      }

      /// <summary> Объект модели для версии по шаблону маски; шаблон, уже стоящий на пути от корня, не раскрывается снова. </summary>
      private MObject Fill( Model model, MObject template, int version, HashSet<MObject> path )
      {
         var values = Values( version, 0 );
         if ( path.Count == 0 && values.Count == 0 )
            Error.ThrowObjNotExists( version );
         var obj = new MObject( model );
         Copy( template.Properties, values, obj.Properties );
         if ( !path.Add( template ) )
            return obj;
         foreach ( var link in template.Links )
         {
            foreach ( DataRow row in DbLoodsmanSession.PROC_GetMaskLinks( db, version, link.Type, link.Inverse, Result.Table ).Rows )
            {
               var other = Fill( model, link.Child, Convert.ToInt32( row["_ID_VERSION"] ), path );
               var found = link.Inverse ? other.AddLink( obj ) : obj.AddLink( other );
               Copy( link.Properties, Values( version, Convert.ToInt32( row["_ID_LINK"] ) ), found.Properties );
            }
         }
         path.Remove( template );
         return obj;
      }

      private Dictionary<string, string> Values( int version, int link ) =>
         DbLoodsmanSession.PROC_GetMaskValues( db, version, link, Result.Table ).Rows.Cast<DataRow>()
            .GroupBy( r => (string)r["_NAME"] ).ToDictionary( g => g.Key, g => g.First()["_VALUE"] as string );

      /// <summary> Свойства шаблона со значениями, которые нашлись (иначе — как в шаблоне). </summary>
      private static void Copy( CommonModel.PropertyCollection template, Dictionary<string, string> values, CommonModel.PropertyCollection target )
      {
         foreach ( var property in template )
            target.Add( property.Name, values.TryGetValue( property.Name, out var value ) ? value : property.Value );
      }

      /// <summary>
      /// Документ inIdDocument связывается с версией inIdVersion связью stLinkType (если её нет), его файл stFileName в
      /// stFullFilePath получает содержимое vaData в проекте сеанса (<see cref="FileSystem.UpFileById"/>). Ответ — строка
      /// документа (тип 0: сведения) со связью. inMode не применяется: его значения в коде не показаны.
      /// </summary>
      public TableResult RefreshDocumentData( int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode ) =>
         RefreshDocumentData( inIdVersion, inIdDocument, stLinkType, stFileName, stFullFilePath, vaData, inMode, null );

      /// <summary> Как форма без filesMetadata; свойства файла (время создания и изменения) — из filesMetadata, если он там есть. </summary>
      public TableResult RefreshDocumentData( int inIdVersion, int inIdDocument, string stLinkType, string stFileName, string stFullFilePath, object vaData, int inMode,
         Dictionary<FilePath, PdmFile>? filesMetadata )
      {
         var link = DbLoodsmanSession.PROC_GetMaskLinks( db, inIdVersion, stLinkType, false, Result.Table ).Rows.Cast<DataRow>()
            .Where( r => Convert.ToInt32( r["_ID_VERSION"] ) == inIdDocument ).Select( r => Convert.ToInt32( r["_ID_LINK"] ) ).FirstOrDefault();
         if ( link == 0 )
            link = _editObject.NewLink( inIdVersion, null, null, null, inIdDocument, null, null, null, null, null, null, stLinkType );
         var path = new FilePath( stFullFilePath, stFileName );
         PdmFile metadata = null;
         filesMetadata?.TryGetValue( path, out metadata );
         var now = DateTime.Now;
         var properties = metadata?.Properties ?? new FileProperties { CreatedAt = now, ModifiedAt = now, ModifiedUtc = now.ToUniversalTime() };
         using ( var content = new MemoryStream( vaData as byte[] ?? [] ) )
            _files.AddFileWeb( inIdDocument, path, properties, content );
         var document = DbLoodsmanSession.PROC_GetVersionFullInfo( db, null, null, null, inIdDocument, Result.Table ).Rows[0];
         var row = new DtoIntegrator_RefreshDocumentData
         {
            _MESSAGETYPE = 0,
            _ID_VERSION = inIdDocument,
            _TYPE = (string)document["_TYPE"],
            _PRODUCT = (string)document["_PRODUCT"],
            _VERSION = (string)document["_VERSION"],
            _ACCESSLEVEL = Convert.ToInt32( document["_ACCESSLEVEL"] ),
            _LOCKED = Convert.ToInt32( document["_LOCKED"] ),
            _MESSAGE = $"Файл [{path}] документа обновлён.",
            _ID_LINK = link,
            _STATE = document["_STATE"] as string ?? "",
            _ATTRNAME = stFileName
         };
         return MethodResultSerializer.SerializeList( new List<DtoIntegrator_RefreshDocumentData> { row } );
      }
   }
}

using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Создание, удаление, свойства, состояние, блокировка, аудиторы и схема бизнес-процесса. </summary>
   internal partial class BPSystem
   {
      public object CreateNewProcess( string stDBName, int inID_PDM_OBJECT, string stRouteName ) =>
         CreateNewProcessBy( stDBName, inID_PDM_OBJECT, stRouteName, 0 );

      /// <summary> Новый процесс пользователя сессии; с типовым (inIdBaseRoute &gt; 0) в него загружаются этапы, задание и схема типового. </summary>
      public object CreateNewProcessBy( string stDBName, int inID_PDM_OBJECT, string stRouteName, int inIdBaseRoute ) =>
         DbLoodsmanSession.WFV_CreateNewProcess( db, stDBName, inID_PDM_OBJECT, stRouteName, inIdBaseRoute );

      public void DeleteProcess( int inID_Route ) => DbLoodsmanSession.WFV_DeleteProcess( db, inID_Route );

      /// <summary> Этапы процесса заменяются копиями этапов типового, задание и схема — его же. </summary>
      public void DropAndLoadBProc( int inIdTBP, int inIdBP ) => DbLoodsmanSession.WFV_DropAndLoadBProc( db, inIdTBP, inIdBP );

      public void RenameProcess( int inID_Route, string stNewName ) => DbLoodsmanSession.WFV_SetBPField( db, inID_Route, "name", stNewName );

      public void ChangeInitiator( int inIdRoute, int inIdUser ) =>
         DbLoodsmanSession.WFV_SetBPField( db, inIdRoute, "owner", inIdUser.ToString() );

      /// <summary> Из свойств программа знает одно — нового инициатора. </summary>
      public void UpdateRouteProperties( int inIdBP, global::AppServer.Contracts.DTO.Workflow.UpdateRoutePropertiesDto properties )
      {
         if ( properties?.NewInitiatorSection is int initiator )
            ChangeInitiator( inIdBP, initiator );
      }

      public void SetBP_PDMObject( int inIdRoute, int inIdPDMObject ) =>
         DbLoodsmanSession.WFV_SetBPField( db, inIdRoute, "pdm", inIdPDMObject.ToString() );

      /// <summary> Задание и схема процесса; не заданное (null) остаётся прежним. </summary>
      public void SetBProcParams( int inIdProc, object stTask, object stXML )
      {
         DbLoodsmanSession.WFV_SetBPField( db, inIdProc, "task", stTask?.ToString() );
         DbLoodsmanSession.WFV_SetBPField( db, inIdProc, "xml", stXML?.ToString() );
      }

      /// <summary> Запуск (1) впервые датирует начало процесса, завершение (3) — его окончание. </summary>
      public void SetStateOfProcess( int inID_Route, int inStateBP ) => DbLoodsmanSession.WFV_SetStateOfProcess( db, inID_Route, inStateBP );

      public void SetRouteStateSimple( int inIdRoute, int inState ) => Error.ThrowMethodNotSupported( "SetRouteStateSimple" );

      public void SetBPExitCode( int inIdRoute, int inExitCode ) =>
         DbLoodsmanSession.WFV_SetBPField( db, inIdRoute, "result", inExitCode.ToString() );

      /// <summary> 1 — заблокировать процесс пользователем сессии, 0 — снять блокировку; чужую блокировку не снять. </summary>
      public void LockBProcess( int inIdProc, int inIsLocked ) => DbLoodsmanSession.WFV_LockBProcess( db, inIdProc, inIsLocked );

      public void AddAuditorOnBP( int inIdProc, int inIdUser ) => DbLoodsmanSession.WFV_SetAuditor( db, inIdProc, inIdUser, true );

      public void DeleteAuditorOnBP( int inIdProc, int inIdUser ) => DbLoodsmanSession.WFV_SetAuditor( db, inIdProc, inIdUser, false );

      /// <summary> Схема процесса (строка XML); с boCreateCheckOut процесс блокируется пользователем сессии. </summary>
      public object GetXMLImageOnProcess( int inID_Route, bool boCreateCheckOut )
      {
         if ( boCreateCheckOut )
            LockBProcess( inID_Route, 1 );
         return DbLoodsmanSession.WFV_GetXMLOfBP( db, inID_Route, Result.SingleOrDefault )?._XML;
      }

      /// <summary> Сохраняет схему и отдаёт сохранённую. </summary>
      public object SetXMLImageToProcess( int inID_Route, string stXML )
      {
         DbLoodsmanSession.WFV_SetBPField( db, inID_Route, "xml", stXML );
         return GetXMLImageOnProcess( inID_Route, false );
      }

      public void SaveXMLImageToProcess( int inID_Route ) => Error.ThrowMethodNotSupported( "SaveXMLImageToProcess" );
   }
}

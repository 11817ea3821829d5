using System;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary> Сведения о бизнес-процессах и их списки. </summary>
   internal partial class BPSystem
   {
      /// <summary> Одна строка процесса (DtoWFV_GetBPInfo): владелец, блокировка, объект процесса. </summary>
      public TableResult GetInfoAboutRoute( int inID_Route ) =>
         DbLoodsmanSession.WFV_GetBPInfo<TableResult>( db, inID_Route, MethodResult );

      public TableResult GetInfoAboutRoutes( string routeIds ) => GetInfoAboutRoutes2( routeIds, false );

      /// <summary> routeIds — идентификаторы через запятую; _WARNING (по ShowWarnings) — проверка процесса что-то нашла. </summary>
      public TableResult GetInfoAboutRoutes2( string routeIds, bool ShowWarnings ) =>
         DbLoodsmanSession.WFV_GetInfoAboutRoutes<TableResult>( db, routeIds, ShowWarnings, MethodResult );

      public TableResult GetInfoAboutRoutesEx( int[] routeIds, int mode ) => Error.ThrowMethodNotSupported( "GetInfoAboutRoutesEx" );

      public TableResult GetInitialProcessList() => GetInitialProcessList2( false );

      /// <summary> Не завершённые процессы, начатые пользователем сессии. </summary>
      public TableResult GetInitialProcessList2( bool Show_Warnings ) =>
         DbLoodsmanSession.WFV_GetProcessList<TableResult>( db, 0, Show_Warnings, MethodResult );

      public TableResult GetAuditingProcessList() => GetAuditingProcessList2( false );

      /// <summary> Процессы, в которых пользователь сессии — аудитор. </summary>
      public TableResult GetAuditingProcessList2( bool Show_Warnings ) =>
         DbLoodsmanSession.WFV_GetProcessList<TableResult>( db, 1, Show_Warnings, MethodResult );

      /// <summary> mode: 0 все, 1 начатые пользователем, 2 им проверяемые, 3 те и другие; завершённые в периоде. </summary>
      public TableResult GetFinishedRoutes( int mode, DateTime dateFrom, DateTime dateTo ) =>
         DbLoodsmanSession.WFV_GetFinishedRoutes<TableResult>( db, mode, dateFrom, dateTo, MethodResult );

      public TableResult GetActiveBP() => DbLoodsmanSession.WFV_GetActiveBP<TableResult>( db, MethodResult );

      /// <summary> Пустое имя, пустой список состояний, creatorId 0 и даты до 1900 года не ограничивают поиск. </summary>
      public TableResult FindBProcesses( string bpName, int[] bpStates, int creatorId, DateTime dateStart, DateTime dateEnd ) =>
         DbLoodsmanSession.WFV_FindBProcesses<TableResult>( db, bpName, ConvertEx.ToBigEndian( bpStates ?? [] ), creatorId, dateStart, dateEnd, MethodResult );

      public TableResult GetProcessListByObject( string stDBName, int inPdm_Id ) => GetProcessListByObjectEx2( inPdm_Id, stDBName, false );

      public TableResult GetProcessListByObjectEx( int inIdPdm, string stPdmBaseName ) => GetProcessListByObjectEx2( inIdPdm, stPdmBaseName, false );

      /// <summary> Рабочие процессы, чей главный объект — inIdPdm или к которым он прикреплён (из базы stPdmBaseName, если она задана). </summary>
      public TableResult GetProcessListByObjectEx2( int inIdPdm, string stPdmBaseName, bool ShowWarnings ) =>
         DbLoodsmanSession.WFV_GetProcessListByObject<TableResult>( db, inIdPdm, stPdmBaseName, ShowWarnings, MethodResult );

      public TableResult GetProcessListByObjectEx3( int idObject, bool showWarnings, int roleMask, int[] states ) =>
         Error.ThrowMethodNotSupported( "GetProcessListByObjectEx3" );

      /// <summary> Ошибки схемы процесса: нет этапов (1), у этапа нет исполнителей (2). </summary>
      public TableResult CheckCorrectnessProcessEx( int inIdRoute ) =>
         DbLoodsmanSession.WFV_CheckCorrectnessProcess<TableResult>( db, inIdRoute, MethodResult );

      public void CheckCorrectnessProcess( int inID_Route ) => Error.ThrowMethodNotSupported( "CheckCorrectnessProcess" );

      /// <summary> Состояние процесса (ProcessStates); у типового — разрешён ли он к использованию. </summary>
      public object GetStateOfProcess( int inIdRoute ) => DbLoodsmanSession.WFV_GetStateOfProcess( db, inIdRoute );

      /// <summary> _LOCKED: 0 свободен, 1 заблокирован пользователем сессии, 2 другим. </summary>
      public TableResult GetBPIsLocked( int inIdBP ) => DbLoodsmanSession.WFV_GetBPIsLocked<TableResult>( db, inIdBP, MethodResult );

      public TableResult GetBPAuditors( int inIdBP ) => DbLoodsmanSession.WFV_GetBProcAuditors<TableResult>( db, inIdBP, MethodResult );

      public TableResult rep_StateOfRoute( object vaPDMObject ) => Error.ThrowMethodNotSupported( "rep_StateOfRoute" );
   }
}

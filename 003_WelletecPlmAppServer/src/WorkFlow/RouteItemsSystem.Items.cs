using System.Data;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Notification;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// Элементы бизнес-процессов: этапы, подпроцессы и мультизадания (строки dt_wf.stages с типом элемента), стрелки между
   /// ними, их состояния, исполнители и исполнители мультизаданий, документы, прикреплённые процессы и переменные.
   /// </summary>
   internal partial class RouteItemsSystem
   {
      private readonly INotificationsDeliveryService _deliveryService;

      public RouteItemsSystem( DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor, BPSystem bpSystem,
         INotificationsDeliveryService deliveryService )
         : base( dbSessionProvider, httpContextAccessor )
      {
         WFBP = bpSystem;
         _deliveryService = deliveryService;
      }

      /// <summary> Тип и состояние элемента, его процесс (_ITEM_TYPE, _ITEM_STATE, _ID_ROUTE, _IS_TYPICAL, _WF_STATE). </summary>
      public TableResult GetInfoAboutItem( int inIdItem ) => DbLoodsmanSession.WFV_GetInfoAboutItem( db, inIdItem, MethodResult );

      public object GetItemState( int inIdItem ) => DbLoodsmanSession.WFV_GetItemState( db, inIdItem );

      /// <summary> Этап: строка на исполнителя (у этапа без исполнителя — одна строка без него). </summary>
      public TableResult GetInfoAboutStage( int inIdStage ) => DbLoodsmanSession.WFV_GetInfoAboutStage( db, inIdStage, MethodResult );

      /// <summary> Подпроцесс: столбцы этапа и его процесса (_ID_CHILD_PROC, _CHILD_ROUTENAME, _IS_CHILD_TYPICAL ...). </summary>
      public TableResult GetInfoAboutSubFlow( int inIdSubFlow ) => DbLoodsmanSession.WFV_GetInfoAboutStage( db, inIdSubFlow, MethodResult );

      /// <summary> Процесс подпроцесса: запущенный из него, а до запуска — его типовой. </summary>
      public TableResult GetInfoAboutChildProcess( int inIdChildProc ) =>
         DbLoodsmanSession.WFV_GetInfoAboutChildProcess( db, inIdChildProc, MethodResult );

      /// <summary> inMode 0: строка на исполнителя каждого этапа процесса. </summary>
      public TableResult GetRouteTasks( int routeId, int mode ) =>
         mode == 0 ? DbLoodsmanSession.WFV_GetRouteTasks( db, routeId, MethodResult ) : throw new NotSupportedModeException( mode );

      public TableResult GetNextItems( int inIdItem ) => DbLoodsmanSession.WFV_GetNextPrevItems( db, inIdItem, null, true, null, MethodResult );

      public TableResult GetPrevItems( int inIdItem ) => DbLoodsmanSession.WFV_GetNextPrevItems( db, inIdItem, null, false, null, MethodResult );

      /// <summary> Элементы, к которым ведут стрелки от начала процесса. </summary>
      public TableResult GetFirstItems( int inIdRoute ) => DbLoodsmanSession.WFV_GetNextPrevItems( db, null, inIdRoute, true, null, MethodResult );

      /// <summary> Стрелка из первой вершины (null — из начала процесса) во вторую; inType — вид стрелки (0 прямая, 1 обратная ...). </summary>
      public void AddRouteItemsSeq( object inIdFirst, int inIdSecond, int inType ) =>
         DbLoodsmanSession.WFV_AddRouteItemsSeq( db, inIdFirst.CheckNullableIntParameter( nameof( inIdFirst ) ), inIdSecond, inType );

      public void DelRouteItemsSeq( object inIdFirst, int inIdSecond, int inType ) =>
         DbLoodsmanSession.WFV_DelRouteItemsSeq( db, inIdFirst.CheckNullableIntParameter( nameof( inIdFirst ) ), inIdSecond, inType );

      /// <summary> Обратная стрелка (вид 1). </summary>
      public void AddRouteItemsRetSeq( int inIdFirst, int inIdSecond ) => DbLoodsmanSession.WFV_AddRouteItemsSeq( db, inIdFirst, inIdSecond, 1 );

      /// <summary> Элементы на прямых путях от второго элемента к первому, оба включительно. </summary>
      public TableResult GetStagesOnPath( int inIdFirst, int inIdSecond ) =>
         DbLoodsmanSession.WFV_GetStagesOnPath( db, inIdFirst, inIdSecond, MethodResult );

      /// <summary>
      /// Задаёт состояние элемента и его даты. Результат: 0 — состояние уже такое; у подпроцесса, начатого (3) по
      /// типовому процессу, — id созданного для него процесса; иначе 1.
      /// </summary>
      public object SetItemStateSimple( int inIdItem, int inState, int inAddSignature, int inCheckAccess, string stUserComment ) =>
         DbLoodsmanSession.WFV_SetItemState( db, inIdItem, inState, stUserComment );

      public object SetItemState( int inIdItem, int inState, int inAddSignature ) =>
         DbLoodsmanSession.WFV_SetItemState( db, inIdItem, inState, null );

      /// <summary> Состояние этапа процесса inID_Route (этап другого процесса — ошибка). </summary>
      public void SetTaskState( int inID_Route, int inID_Operation, int inStateTask, string stMessageBody )
      {
         var routeId = DbLoodsmanSession.WFV_GetInfoAboutItem( db, inID_Operation, Result.Table ).AsEnumerable().Select( r => r.Field<int>( "_ID_ROUTE" ) ).FirstOrDefault();
         if ( routeId != inID_Route )
            throw new PdmException( 70106, $"Элемент \"{inID_Operation}\" не является частью процесса \"{inID_Route}\"" );
         DbLoodsmanSession.WFV_SetItemState( db, inID_Operation, inStateTask, stMessageBody );
      }

      /// <summary>
      /// Назначает (состояние 2) активные элементы, к которым ведут стрелки от inIdItem (0 — от начала процесса);
      /// inDirect — переход: 0 не согласовано, 1 согласовано, 2 прямой, 4 нарушен срок.
      /// </summary>
      public void StartNextStage( int inID_Route, int inIdItem, int inDirect ) => DbLoodsmanSession.WFV_StartNextStage( db, inID_Route, inIdItem, inDirect );

      /// <summary> Возврат к inIdSecond: элементы stStages (id через ';'), кроме inIdFirst, сбрасываются, inIdSecond назначается вновь. </summary>
      public void RollBackStagesSimple( int inIdFirst, int inIdSecond, string stStages, string stMsg ) =>
         DbLoodsmanSession.WFV_RollBackStages( db, 0, inIdFirst, inIdSecond, stStages, stMsg );

      public void RollBackStages( int inIdRoute, int inIdFirst, int inIdSecond, string stStages, string stBody ) =>
         DbLoodsmanSession.WFV_RollBackStages( db, inIdRoute, inIdFirst, inIdSecond, stStages, stBody );

      /// <summary> Переменные элемента (_NAME, _VALUE). </summary>
      public TableResult GetRouteItemVariables( int itemId ) => DbLoodsmanSession.WFV_GetRouteItemVariables( db, itemId, null, MethodResult );

      /// <summary> Значение переменной элемента; null — переменной нет. </summary>
      public string GetRouteItemVariable( int itemId, string varName ) =>
         DbLoodsmanSession.WFV_GetRouteItemVariables( db, itemId, varName, Result.Table ).AsEnumerable().Select( r => r["_VALUE"] as string ).FirstOrDefault();

      public void SetRouteItemVariable( int itemId, string varName, string varValue ) =>
         DbLoodsmanSession.WFV_SetRouteItemVariable( db, itemId, varName, varValue );

      private bool SetItemStateEx( int inIdItem, int inState, int inAddSignature, int inCheckAccess, string stUserComment ) =>
         (int)SetItemStateSimple( inIdItem, inState, inAddSignature, inCheckAccess, stUserComment ) > 0;
   }
}

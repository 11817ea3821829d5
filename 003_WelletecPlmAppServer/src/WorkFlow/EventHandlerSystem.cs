using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// The event handlers of business processes and of their stages: auto-operations that run before or after an
   /// event of the process or stage (the workflow business logic reads the lists). Moving a handler in its event's
   /// order is not supported (error 9000): nothing calls it.
   /// </summary>
   internal class EventHandlerSystem : ServiceComponentBase, IEventHandlerContract
   {
      public EventHandlerSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
         : base(dbSessionProvider, httpContextAccessor)
      {
      }

      /// <summary> The new handler's id; it runs last of the process's handlers of its event. </summary>
      public int AddBPEventHandler(int inIdBP, int inIdOpDescr, int inEventCode, int inEventType) =>
         DbLoodsmanSession.WFV_AddEventHandler(db, inIdBP, null, inIdOpDescr, inEventCode, inEventType);

      public int MoveBPEventHandler(int operId, int newEventOrder) => Error.ThrowMethodNotSupported();

      public void DeleteEventHandler(int inIdOper) => DbLoodsmanSession.WFV_DeleteEventHandler(db, inIdOper);

      /// <summary> The new handler's id; it runs last of the stage's handlers of its event. </summary>
      public object AddStageEventHandler(int inIdStage, int inIdOpDescr, int inEventCode, int inEventType) =>
         DbLoodsmanSession.WFV_AddEventHandler(db, null, inIdStage, inIdOpDescr, inEventCode, inEventType);

      public int MoveStageEventHandler(int operId, int newEventOrder) => Error.ThrowMethodNotSupported();

      /// <summary> The process's handlers (_ID_OPER, _ID_OPER_DESCR, _NAME, _EVENT_TYPE, _EVENT_CODE, _EVENT_ORDER). </summary>
      public TableResult GetBPHandlerList(int inIdBP) => DbLoodsmanSession.WFV_GetEventHandlerList(db, inIdBP, null, MethodResult);

      /// <summary> The stage's handlers, in the columns of GetBPHandlerList. </summary>
      public TableResult GetStageHandlerList(int inIdStage) => DbLoodsmanSession.WFV_GetEventHandlerList(db, null, inIdStage, MethodResult);

      /// <summary>
      /// The placeholder handler: it does nothing.
      /// </summary>
      public void HandleDemoEvent()
      {
      }
   }
}

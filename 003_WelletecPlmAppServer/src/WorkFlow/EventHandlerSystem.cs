using Microsoft.AspNetCore.Http;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow
{
   /// <summary>
   /// The event handlers of business processes and of their stages. Their lists and their editing are not
   /// supported yet (error 9000): no job of the program calls them and the tables that hold them are not in the
   /// database.
   /// </summary>
   internal class EventHandlerSystem : ServiceComponentBase, IEventHandlerContract
   {
      public EventHandlerSystem(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor)
         : base(dbSessionProvider, httpContextAccessor)
      {
      }

      public int AddBPEventHandler(int inIdBP, int inIdOpDescr, int inEventCode, int inEventType) => Error.ThrowMethodNotSupported();

      public int MoveBPEventHandler(int operId, int newEventOrder) => Error.ThrowMethodNotSupported();

      public void DeleteEventHandler(int inIdOper) => Error.ThrowMethodNotSupported();

      public object AddStageEventHandler(int inIdStage, int inIdOpDescr, int inEventCode, int inEventType) => Error.ThrowMethodNotSupported();

      public int MoveStageEventHandler(int operId, int newEventOrder) => Error.ThrowMethodNotSupported();

      public TableResult GetBPHandlerList(int inIdBP) => Error.ThrowMethodNotSupported();

      public TableResult GetStageHandlerList(int inIdStage) => Error.ThrowMethodNotSupported();

      /// <summary>
      /// The placeholder handler: it does nothing.
      /// </summary>
      public void HandleDemoEvent()
      {
      }
   }
}

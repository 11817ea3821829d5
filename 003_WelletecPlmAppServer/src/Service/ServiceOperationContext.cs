using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.AppServer.Service
{
   /// <summary>
   /// The call being served: the client session it belongs to. Current flows with the call's
   /// asynchronous work.
   /// </summary>
   public sealed class ServiceOperationContext
   {
      /// <summary>
      /// The request header in which the web client names its session.
      /// </summary>
      public const string SESSION_HEADER = "web-loodsman-session";

      private static readonly AsyncLocal<ServiceOperationContext> _current = new();

      public ServiceOperationContext(ClientSession session)
      {
         Session = session ?? throw new ArgumentNullException(nameof(session));
      }

      public static ServiceOperationContext Current => _current.Value;

      public ClientSession Session { get; }

      /// <summary>
      /// Serves the rest of the call with the context; the previous one comes back at the end.
      /// </summary>
      public static IDisposable Enter(ServiceOperationContext context)
      {
         var previous = _current.Value;
         _current.Value = context;
         return new Exit(previous);
      }

      private sealed class Exit(ServiceOperationContext previous) : IDisposable
      {
         public void Dispose() => _current.Value = previous;
      }
   }

   public static class ServiceOperationContextExtensions
   {
      /// <summary>
      /// Each request is served in the session its header names, or else in one session per
      /// client connection, after the session's earlier requests; its duration counts in the calls' mean. A REST call's log and audit
      /// entries name its controller and action (the SOAP endpoint names the contract's operation).
      /// </summary>
      public static IApplicationBuilder UseServiceOperationContext(this IApplicationBuilder app)
      {
         return app.Use(async (httpContext, next) =>
         {
            var sessions = httpContext.RequestServices.GetRequiredService<SessionManager>();
            string sessionId = httpContext.Request.Headers[ServiceOperationContext.SESSION_HEADER];
            var session = sessions.GetSessionAndUpdateTime(
               string.IsNullOrEmpty(sessionId) ? httpContext.Connection.Id : sessionId,
               httpContext.Connection.RemoteIpAddress?.ToString(),
               null);
            var context = new ServiceOperationContext(session);
            httpContext.Features.Set(context);
            var endpoint = httpContext.GetEndpoint();
            var action = endpoint?.Metadata.GetMetadata<ControllerActionDescriptor>();
            var started = Stopwatch.GetTimestamp();
            // The session's next call waits until this one's scoped services are disposed (some write back then). A hub's
            // connection serves none of the session's database calls and stays open: it is served beside them, outside the turn.
            var inTurn = endpoint?.Metadata.GetMetadata<HubMetadata>() == null;
            if (inTurn)
               await session.Turn.WaitAsync(httpContext.RequestAborted);
            var requestServices = httpContext.RequestServices;
            try
            {
               using (ServiceOperationContext.Enter(context))
               using (action == null ? null : LogOperationContext.CreateNew(session.LogSessionId, session.Username, action.ActionName, action.ControllerTypeInfo.Name))
               await using (var scope = requestServices.CreateAsyncScope())
               {
                  httpContext.RequestServices = scope.ServiceProvider;
                  await next(httpContext);
               }
            }
            finally
            {
               httpContext.RequestServices = requestServices;
               if (inTurn)
                  session.Turn.Release();
               sessions.AddCallDuration(Stopwatch.GetElapsedTime(started));
            }
         });
      }
   }
}

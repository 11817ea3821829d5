/*
 * Wraps each SOAP operation call of the base middleware in logging. Before the service method
 * runs, it opens a log context built from the current session and a logging scope holding the
 * call's loggable arguments. Failures are logged while those scopes are still open, and the
 * exception then goes on to the base middleware. Replies and faults both get a header carrying the
 * current session id, added through the base class's augment hooks, which run just before a
 * message is encoded.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Concurrent;
using System.ServiceModel.Channels;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Welletec.Plm.Common.Log;
using AppServer.Service.SOAP;

namespace Welletec.Plm.AppServer.Service.SOAP
{
    public class AppServerSoapMiddleware : SoapMiddleware
    {
        public AppServerSoapMiddleware(RequestDelegate next, ServiceDescription serviceDescription, string serviceEndpointPath,
            MessageEncoder messageEncoder, Type[] contractKnownTypes) :
            base(next, serviceDescription, serviceEndpointPath, messageEncoder, contractKnownTypes)
        {
        }

        protected override object InvokeMethod(HttpContext httpContext, MessageHeaders headers, OperationDescription operation,
            object[] parameters, IServiceProvider serviceProvider)
        {
            // Keeps only the text after the last dot, so a name such as "Ns.IContract.Method"
            // becomes "Method".
            var opName = operation.TargetMethod.Name.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Last();

            var paramNames = operation.TargetMethod.GetParameters().Select(x => x.Name).ToArray();

            // Out parameters carry no input yet and parameters marked NoLog stay out of the log;
            // this array is indexed in step with the parameters array below.
            var paramValid = operation.TargetMethod.GetParameters()
                .Select(x => !x.IsOut && !x.IsDefined(typeof(NoLogAttribute))).ToArray();

            var parametersScope = new ScopeParameters(parameters.Length);
            for (var i = 0; i < parameters.Length; i++)
            {
                if (paramValid[i]) parametersScope.Add(paramNames[i], parameters[i]);
            }

            var session = ServiceOperationContext.Current.Session;
            using (LogOperationContext.CreateNew(session.LogSessionId, session.Username, opName, operation.Contract.Name))
            using (Logger.LogScope(operation.Contract.Name, parametersScope, opName))
            {
                // The filter calls LogOnException before the stack unwinds, so the error is logged
                // while both scopes above are still active; it returns false, so the catch block
                // never runs and the exception leaves unchanged.
                try
                {
                    return base.InvokeMethod(httpContext, headers, operation, parameters, serviceProvider);
                }
                catch (Exception e) when (LogOnException(e)) { throw; }
            }
        }

        protected override void AugmentResponse(Message message)
        {
            base.AugmentResponse(message);
            AddSessionInfo(message);
        }

        protected override void AugmentFault(Message message)
        {
            base.AugmentFault(message);
            AddSessionInfo(message);
        }

        private static void AddSessionInfo(Message response)
        {
            var sessionHeader = MessageHeader.CreateHeader("LoodsmanSession", "http://welletec.ru",
                ServiceOperationContext.Current.Session.Id);
            // Removing any header with the same name and namespace first leaves the message with a
            // single session header.
            response.Headers.RemoveAll(sessionHeader.Name, sessionHeader.Namespace);
            response.Headers.Add(sessionHeader);
        }

        internal static bool LogOnException(Exception e)
        {
            // Errors whose inner exception is AuthenticationRequiredException are not logged; the
            // base middleware turns those into an authentication challenge. A
            // TargetInvocationException from the reflective call is unwrapped so the service's own
            // exception is what gets logged.
            if (e.InnerException is not AuthenticationRequiredException)
            {
                Logger.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e);
            }

            return false;
        }
    }
}

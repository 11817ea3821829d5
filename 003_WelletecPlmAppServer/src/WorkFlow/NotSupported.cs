/*
 * Refuses the workflow engine calls that are not supported on version 9 of WF, so that callers of
 * the contract get an error instead of a result. The workflow engine's service infrastructure
 * still reaches these members through INotSupportedContract, and the constructor hands the session
 * provider and HTTP context accessor to the base component. No method reads its arguments or
 * touches the database. Each body hands the call to an Error helper, and most of them pass the
 * method's own name.
 */
using System.ServiceModel;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common.Log;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WorkFlow
{
    /// <summary>
    /// Методы, не поддерживаемые на 9-й версии WF
    /// </summary>
    internal class NotSupported : ServiceComponentBase, INotSupportedContract
    {
        public NotSupported(DbSessionProvider dbSessionProvider, IHttpContextAccessor httpContextAccessor) : base(dbSessionProvider, httpContextAccessor)
        {
        }

        /// <summary>
        /// The password parameter carries NoLog, but the method ignores it like every other
        /// argument here.
        /// </summary>
        public void ConnectWorkFlowOnDb(string stIPAddress, string stUserName, [NoLog] string stUserPassword)
        {
            Error.ThrowMethodNotSupported(MethodName());
        }

        public void AuditingTask()
        {
            Error.ThrowMethodNotSupported(MethodName());
        }

        public void CompileAutoOperation(string stScript, string stAutoOp)
        {
            Error.ThrowMethodNotSupported(MethodName());
        }

        /// <summary>
        /// The Error helper returns object, so methods declared with a result return its value and
        /// need no separate return statement.
        /// </summary>
        public object GetConfig()
        {
            return Error.ThrowMethodNotSupported(MethodName());
        }

        public void MonitoringTaskWait()
        {
            Error.ThrowMethodNotSupported(MethodName());
        }

        public object RemoveActiveStateOnStage(int inID_Route, object vaInpData, int inID_InitiatorRemove)
        {
            return Error.ThrowMethodNotSupported(MethodName());
        }

        /// <summary>
        /// Unlike the other methods, both auto-operation calls use a separate helper that takes no
        /// method name, so route and operation ids never reach the error.
        /// </summary>
        public object ExecuteAutoOperation(int inID_Route, int inIdAutoOp)
        {
            return Error.ThrowCannotExecAutoOperation();
        }

        public object ExecuteAutoOperationOnReturnLine(int inID_Route, int inID_FirstOperation, int inID_SecondOperation)
        {
            return Error.ThrowCannotExecAutoOperation();
        }

        public object ExecSPPlugin(int inIdRoute, string stDllPath, string stFunctionName, object vaUserVar)
        {
            return Error.ThrowMethodNotSupported(MethodName());
        }
    }
}

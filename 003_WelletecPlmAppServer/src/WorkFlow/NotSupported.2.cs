/*
 * Implements the workflow contract INotSupportedContract so that calling any of its members fails
 * instead of doing work. Most members call Error.ThrowMethodNotSupported with their own name. The
 * two auto-operation members call Error.ThrowCannotExecAutoOperation instead. No state is kept
 * beyond what the base class holds.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.WorkFlow;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.WorkFlow;

internal class NotSupported : ServiceComponentBase, INotSupportedContract
{
	public NotSupported(DbSessionProvider dbSessionProvider) : base(dbSessionProvider)
	{
	}
	public void ConnectWorkFlowOnDb(string stIPAddress, string stUserName, [NoLog] string stUserPassword)
	{
		Error.ThrowMethodNotSupported(nameof(ConnectWorkFlowOnDb));
	}
	public void AuditingTask()
	{
		Error.ThrowMethodNotSupported(nameof(AuditingTask));
	}
	public void CompileAutoOperation(string stScript, string stAutoOp)
	{
		Error.ThrowMethodNotSupported(nameof(CompileAutoOperation));
	}
	public object GetConfig()
	{
		// Returning the helper's value lets members declared to return object satisfy the
		// compiler, while the call itself raises the error.
		return Error.ThrowMethodNotSupported(nameof(GetConfig));
	}
	public void MonitoringTaskWait()
	{
		Error.ThrowMethodNotSupported(nameof(MonitoringTaskWait));
	}
	public object RemoveActiveStateOnStage(int inID_Route, object vaInpData, int inID_InitiatorRemove)
	{
		return Error.ThrowMethodNotSupported(nameof(RemoveActiveStateOnStage));
	}
	public object ExecuteAutoOperation(int inID_Route, int inIdAutoOp)
	{
		// The route and operation ids are ignored, and the error raised here is the auto-operation
		// one, which is given no method name.
		return Error.ThrowCannotExecAutoOperation();
	}
	public object ExecuteAutoOperationOnReturnLine(int inID_Route, int inID_FirstOperation, int inID_SecondOperation)
	{
		return Error.ThrowCannotExecAutoOperation();
	}
	public object ExecSPPlugin(int inIdRoute, string stDllPath, string stFunctionName, object vaUserVar)
	{
		return Error.ThrowMethodNotSupported(nameof(ExecSPPlugin));
	}
}

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
	/// <summary>
	/// A command WorkflowMediator.SendAsync passes to its IWorkflowAsyncHandler.
	/// </summary>
	public interface IWorkflowAsyncCommand
	{
	}

	/// <summary>
	/// A command whose IWorkflowAsyncHandler returns TResponse.
	/// </summary>
	public interface IWorkflowAsyncCommand<TResponse>
	{
	}
}

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
	/// <summary>
	/// A command WorkflowMediator.Send passes to its IWorkflowHandler.
	/// </summary>
	public interface IWorkflowCommand
	{
	}

	/// <summary>
	/// A command whose IWorkflowHandler returns TResponse.
	/// </summary>
	public interface IWorkflowCommand<TResponse>
	{
	}
}

/*
 * Declares a workflow command record carrying a route id, two item ids, path text and a comment.
 */
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Common;



namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Handlers
{
	public record RollBackStagesCommand(int RouteId, int FirstItemId, int SecondItemId, string StagesOnPath, string Comment) : IWorkflowAsyncCommand;
}

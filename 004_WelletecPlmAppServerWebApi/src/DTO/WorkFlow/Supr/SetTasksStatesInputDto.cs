/*
 * Wraps an array of TaskAndState entries, which stays null until a caller sets it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

    public class SetTasksStatesInputDto
    {
        public TaskAndState[] TaskAndStates { get; set; }
    }
}

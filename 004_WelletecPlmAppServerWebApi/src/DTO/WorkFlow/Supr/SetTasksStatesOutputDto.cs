/*
 * Holds one result row per task, with the same properties and column tags as
 * SetCheckerToTasksOutputDto, including TaskState typed as the TaskStates enum.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.Contracts.Enums.Workflow;
    using Welletec.Plm.Common.Mapping;

    public class SetTasksStatesOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
        /// <summary>
        /// A value stored here is an enum member, so any number read into it, even one with no
        /// named member, ends up as a TaskStates value.
        /// </summary>
        [ColumnAttribute("_TASK_STATE")]
        public TaskStates TaskState { get; set; }
        [ColumnAttribute("_MILESTONE")]
        public int Milestone { get; set; }
        [ColumnAttribute("_IS_PLAN")]
        public int IsPlan { get; set; }
        [ColumnAttribute("_ERROR_CODE")]
        public int ErrorCode { get; set; }
        [ColumnAttribute("_ERROR_MESSAGE")]
        public string? ErrorMessage { get; set; }
    }
}

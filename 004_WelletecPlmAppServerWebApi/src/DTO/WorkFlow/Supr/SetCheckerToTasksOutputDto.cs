/*
 * Holds one result row per task, with each property tagged with its column name; TaskStates is an
 * enum, while Milestone and IsPlan stay plain ints.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.Contracts.Enums.Workflow;
    using Welletec.Plm.Common.Mapping;

    public class SetCheckerToTasksOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
        /// <summary>
        /// Because the property is typed as TaskStates, its value is an enum member rather than a
        /// raw int, so a number with no matching member still fits but has no name.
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

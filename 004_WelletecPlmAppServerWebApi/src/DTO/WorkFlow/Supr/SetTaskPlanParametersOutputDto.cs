/*
 * Holds one result row per task, each property tagged with its column name: milestone and plan
 * markers as ints, an error code, and an ErrorMessage that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.Common.Mapping;

    public class SetTaskPlanParametersOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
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

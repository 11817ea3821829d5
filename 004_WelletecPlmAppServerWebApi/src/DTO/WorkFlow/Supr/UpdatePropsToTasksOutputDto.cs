/*
 * Holds one result row per task, each property tagged with its column name: a milestone marker, an
 * error code and an ErrorMessage that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.Common.Mapping;

    public class UpdatePropsToTasksOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
        [ColumnAttribute("_MILESTONE")]
        public int Milestone { get; set; }
        [ColumnAttribute("_ERROR_CODE")]
        public int ErrorCode { get; set; }
        [ColumnAttribute("_ERROR_MESSAGE")]
        public string? ErrorMessage { get; set; }
    }
}

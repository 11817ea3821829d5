/*
 * Holds one result row per task: its id, a milestone marker, an error code and an optional
 * message, each tagged with a column name. ErrorMessage is string?, so it may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.Common.Mapping;

    public class SetActualWorkToTasksOutputDto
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

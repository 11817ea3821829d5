/*
 * Holds one result row per task with an IsPlan marker, an error code and an ErrorMessage that may
 * be null, each tagged with its column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.Common.Mapping;

    public class UpdateAttrValueToTasksOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
        [ColumnAttribute("_IS_PLAN")]
        public int IsPlan { get; set; }
        [ColumnAttribute("_ERROR_CODE")]
        public int ErrorCode { get; set; }
        [ColumnAttribute("_ERROR_MESSAGE")]
        public string? ErrorMessage { get; set; }
    }
}

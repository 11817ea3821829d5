/*
 * Holds one result row per task, with each property tagged with its column name; ActorId is int?,
 * so it can be absent, and ErrorMessage is declared as a plain string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.Common.Mapping;

    public class SetSubscribersToTasksOutputDto
    {
        [ColumnAttribute("_TASK_ID")]
        public int TaskId { get; set; }
        [ColumnAttribute("_ACTOR_ID")]
        public int? ActorId { get; set; }
        [ColumnAttribute("_ERROR_CODE")]
        public int ErrorCode { get; set; }
        [ColumnAttribute("_ERROR_MESSAGE")]
        public string ErrorMessage { get; set; }
    }
}

/*
 * Holds an event id, a source task id and topic, a new task state as an int and a comment string,
 * each tagged with a Column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryContentMode2OutputDto
{
    [Column("_ID_EVENT")]
    public int IdEvent { get; set; }
    [Column("_ID_SOURCE_TASK")]
    public int IdSourceTask { get; set; }
    [Column("_SOURCE_TOPIC")]
    public string SourceTopic { get; set; }
    [Column("_NEW_TASK_STATE")]
    public int NewTaskState { get; set; }
    [Column("_COMMENT")]
    public string Comment { get; set; }
}

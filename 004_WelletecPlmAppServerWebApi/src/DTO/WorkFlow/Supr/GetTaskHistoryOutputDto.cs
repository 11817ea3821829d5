/*
 * Holds one task history row with these fields: the history and task ids, the topic, and the
 * worker's id, login and full name. It also has the change date and int codes for action type,
 * changed subject, existence and task kind. Unlike the GetTaskHistoryContentMode types, it carries
 * no _ID_EVENT column.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using System;
using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryOutputDto
{
    [Column("_ID_TASK_HISTORY")]
    public int IdTaskHistory { get; set; }
    [Column("_ID_TASK")]
    public int IdTask { get; set; }
    [Column("_TOPIC")]
    public string Topic { get; set; }
    [Column("_ID_WORKER")]
    public int IdWorker { get; set; }
    /// <summary>
    /// The column is _WORKER, not _WORKER_NAME as in the history content and task types.
    /// </summary>
    [Column("_WORKER")]
    public string Worker { get; set; }
    [Column("_WORKER_FULLNAME")]
    public string WorkerFullname { get; set; }
    [Column("_CHANGE_DATE")]
    public DateTime ChangeDate { get; set; }
    [Column("_ACTION_TYPE")]
    public int ActionType { get; set; }
    [Column("_CHANGED_SUBJ")]
    public int ChangedSubj { get; set; }
    [Column("_IS_EXISTS")]
    public int IsExists { get; set; }
    [Column("_TASK_KIND")]
    public int TaskKind { get; set; }
}

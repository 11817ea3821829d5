/*
 * Holds one actor entry for an event: the actor's id, name and full name, plus int fields for
 * actor type, trust, workload and taking workload, each under its Column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryContentMode4OutputDto
{
    [Column("_ID_EVENT")]
    public int IdEvent { get; set; }
    /// <summary>
    /// IsTrusted and IsTakeWorkloadUser are ints rather than bools.
    /// </summary>
    [Column("_IS_TRUSTED")]
    public int IsTrusted { get; set; }
    [Column("_ACTOR_TYPE")]
    public int ActorType { get; set; }
    [Column("_USER_WORK_LOAD")]
    public int UserWorkLoad { get; set; }
    [Column("_IS_TAKE_WORKLOAD_USER")]
    public int IsTakeWorkloadUser { get; set; }
    [Column("_ID_ACTOR")]
    public int IdActor { get; set; }
    [Column("_ACTOR_NAME")]
    public string ActorName { get; set; }
    [Column("_ACTOR_FULLNAME")]
    public string ActorFullname { get; set; }
}

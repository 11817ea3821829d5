/*
 * Holds one row of an earlier visa on a stage: the state, when it changed, the user and post
 * involved, and the comment left.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class GetPreviousVisasOutputDto
{
    [Column("_STATE")]
    public StageStates State { get; set; }
    
    [Column("_DATE_CHANGE")]
    public DateTime DateChange { get; set; }
    
    [Column("_ID_USER")]
    public int UserId { get; set; }
    
    [Column("_USERNAME")]
    public string? UserLogin { get; set; } // GK_USER.NAME

    [Column("_USER_FULLNAME")]
    public string? UserFullName { get; set; } // GK_USER.USER_FULLNAME
    
    [Column("_ID_ROLE")]
    public int? PostId { get; set; } // GK_ROLE.ID
    
    [Column("_ROLENAME")]
    public string? PostName { get; set; }
    
    /// <summary>
    /// The three role flags come from the _EXECUTOR, _CREATOR and _AUDITOR columns, whose names
    /// differ from the property names. Search by column string when tracing them.
    /// </summary>
    [Column("_EXECUTOR")]
    public bool UserIsExecutor { get; set; }
    
    [Column("_CREATOR")]
    public bool UserIsInitiator { get; set; }
    
    [Column("_AUDITOR")]
    public bool UserIsSubscriber { get; set; }
    
    [Column("_RESOLUTION")]
    public string? Comment { get; set; } // NAT_STAGE.RESOLUTION
}

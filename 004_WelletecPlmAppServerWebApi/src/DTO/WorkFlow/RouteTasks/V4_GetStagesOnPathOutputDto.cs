/*
 * Holds one stage on a route path: the operation id, state, type and active flag, plus the
 * assigned role, user and user group, each tagged with its column name.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class V4_GetStagesOnPathOutputDto
{
    [Column("_ID_OPERATION")]
    public int OperationId { get; set; }
    
    [Column("_STATE")]
    public StageStates State { get; set; }
    
    [Column("_ID_ROLE")]
    public int? RoleId { get; set; }
    
    [Column("_ROLENAME")]
    public string RoleName { get; set; }

    /// <summary>
    /// UserId is a non-nullable int here, while the subprocess info and task list rows declare
    /// their _ID_USER property as int?.
    /// </summary>
    [Column("_ID_USER")]
    public int UserId { get; set; }
    
    [Column("_USERNAME")]
    public string UserName { get; set; }
    
    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }
    
    [Column("_ACTIVE")]
    public bool IsActive { get; set; }
    
    [Column("_MAIL")]
    public string Mail { get; set; }
    
    [Column("_TYPE")]
    public StageTypes Type { get; set; }
    
    [Column("_USER_GROUP_ID")]
    public int? GroupId { get; set; }
    
    [Column("_USER_GROUP_NAME")]
    public string GroupName { get; set; }
}

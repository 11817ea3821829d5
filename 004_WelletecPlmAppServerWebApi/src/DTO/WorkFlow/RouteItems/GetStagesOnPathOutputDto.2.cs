/*
 * Maps one operation on a route path: its id, state and type, the role and user assigned to it, an
 * active flag and a mail address.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public class GetStagesOnPathOutputDto
{
    [Column("_ID_OPERATION")]
    public int OperationId { get; set; }

    [Column("_STATE")]
    public StageStates State { get; set; }

    /// <summary>
    /// RoleId is nullable while UserId is not, so an operation may have no role but always maps a
    /// user id.
    /// </summary>
    [Column("_ID_ROLE")]
    public int? RoleId { get; set; }

    [Column("_ROLENAME")] 
    public string? RoleName { get; set; }

    [Column("_ID_USER")]
    public int UserId { get; set; }

    [Column("_USERNAME")] 
    public string? UserName { get; set; }

    [Column("_USER_FULLNAME")] 
    public string? UserFullName { get; set; }

    /// <summary>
    /// The _ACTIVE column is read as a bool named IsActive.
    /// </summary>
    [Column("_ACTIVE")]
    public bool IsActive { get; set; }

    [Column("_MAIL")]
    public string? Mail { get; set; }

    [Column("_TYPE")]
    public StageTypes Type { get; set; }
}

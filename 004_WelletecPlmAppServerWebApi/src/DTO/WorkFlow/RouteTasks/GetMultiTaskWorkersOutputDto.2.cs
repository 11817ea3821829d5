/*
 * Holds one row describing a worker on a multi-task stage: post, user, sign role, group, decision
 * and comment. Each property carries, in its Column attribute, the name of the result column it
 * matches.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class GetMultiTaskWorkersOutputDto
{
    [Column("_ID")] public int Id { get; set; }

    /// <summary>
    /// MultiTaskId is read from the _ID_STAGE column, so it holds the stage identifier.
    /// </summary>
    [Column("_ID_STAGE")] public int MultiTaskId { get; set; }

    [Column("_ID_ROLE")] public int? PostId { get; set; }

    [Column("_ROLE_NAME")] public string? PostName { get; set; }

    [Column("_ID_USER")] public int UserId { get; set; }

    [Column("_USER_NAME")] public string? UserLogin { get; set; }

    [Column("_USER_FULLNAME")] public string? UserFullName { get; set; }

    [Column("_SIGNROLE_ID")] public int? SignRoleId { get; set; }

    [Column("_SIGNROLE_NAME")] public string? SignRoleName { get; set; }

    /// <summary>
    /// Decision is read into the MultiTaskDecisions enum. DateOfDecision is nullable and stays null
    /// when the row has no date.
    /// </summary>
    [Column("_DECISION")] public MultiTaskDecisions Decision { get; set; }

    [Column("_DECISION_DATE")] public DateTime? DateOfDecision { get; set; }

    [Column("_RESOLUTION")] public string? Comment { get; set; }

    [Column("_USER_GROUP_ID")] public int? GroupId { get; set; }

    [Column("_USER_GROUP_NAME")] public string? GroupName { get; set; }
}

/*
 * Request body carrying only the sign role identifier to set on a stage.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class SetStageSignRoleInputDto
{
    public int SignRoleId { get; set; }
}

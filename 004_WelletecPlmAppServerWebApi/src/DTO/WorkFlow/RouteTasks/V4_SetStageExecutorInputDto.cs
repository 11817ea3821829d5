/*
 * Optional user, post and role ids; any of them may be left null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class V4_SetStageExecutorInputDto
{
    public int? UserId { get; set; }
    
    public int? PostId { get; set; }
    
    public int? RoleId { get; set; }
}

/*
 * The same three optional ids, plus CheckAccess, which defaults to true when not set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

public sealed class V4_SetStageExecutorSimpleInputDto
{
    public int? UserId { get; set; }
    
    public int? PostId { get; set; }
    
    public int? RoleId { get; set; }
    
    public bool CheckAccess { get; set; } = true;
}

/*
 * Request naming a stage by id, plus an optional TRouteId that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class TransformStageToSubProcessInputDto
{
    public int StageId { get; set; }
    public int? TRouteId { get; set; }
}

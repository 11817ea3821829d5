/*
 * Request carrying only the id of a sub-flow.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class TransformSubProcessToStageInputDto
{
    public int SubFlowId { get; set; }
}

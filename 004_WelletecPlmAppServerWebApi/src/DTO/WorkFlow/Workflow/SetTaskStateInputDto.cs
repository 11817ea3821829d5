/*
 * Request naming a route, an operation and the StageStates value to set, with an optional Message
 * that may be null.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class SetTaskStateInputDto
{
    public int RouteId { get; set; }
    public int OperationId { get; set; }
    public StageStates State { get; set; }
    public string? Message { get; set; }
}

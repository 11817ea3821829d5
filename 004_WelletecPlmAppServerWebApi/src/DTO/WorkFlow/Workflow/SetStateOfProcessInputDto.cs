/*
 * Request pairing a route id, spelled RoutId, with a target ProcessStates value.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class SetStateOfProcessInputDto
{
    public int RoutId { get; set; }
    public ProcessStates State { get; set; }
}

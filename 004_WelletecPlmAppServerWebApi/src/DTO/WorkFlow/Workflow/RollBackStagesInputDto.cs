/*
 * Plain request body: a route id, two further ids, a Stages string whose format is not checked
 * here, and a message.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

public class RollBackStagesInputDto
{
    public int RouteId { get; set; }
    public int FirstId { get; set; }
    public int SecondId { get; set; }
    public string Stages { get; set; }
    public string Message { get; set; }
}

/*
 * Carries the task identifier and BPID integers for a binding request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class BindWfProcessInputDto
{
    public int TaskId { get; set; }
    public int BPID { get; set; }
}

/*
 * Carries a single task id and nothing else.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class UnbindWfProcessInputDto
    {
        public int TaskId { get; set; }
    }
}

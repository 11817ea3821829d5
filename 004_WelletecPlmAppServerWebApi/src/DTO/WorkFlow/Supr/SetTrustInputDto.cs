/*
 * Names a task, a worker id and an IsTrusted bool that is false by default.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetTrustInputDto
    {
        public int TaskId { get; set; }
        public int WorkerId { get; set; }
        public bool IsTrusted { get; set; }
    }
}

/*
 * Holds a task id and a worker id, both 0 unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class FireWorkerInputDto
    {
        public int TaskId { get; set; }
        public int WorkerId { get; set; }
    }
}

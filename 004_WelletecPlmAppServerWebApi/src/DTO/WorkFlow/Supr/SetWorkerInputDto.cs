/*
 * Carries a task id and a worker id with IsTrusted, WorkLoad and UseWorkLoad. None of these is
 * nullable, so every one holds a value even when unset.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetWorkerInputDto
    {
        public int TaskId { get; set; }
        public int WorkerId { get; set; }
        public bool IsTrusted { get; set; }
        public int WorkLoad { get; set; }
        public int UseWorkLoad { get; set; }
    }
}

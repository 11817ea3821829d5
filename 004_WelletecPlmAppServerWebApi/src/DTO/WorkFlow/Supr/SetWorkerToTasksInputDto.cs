/*
 * Pairs several task ids with one required ActorId; IsTrusted, UserWorkLoad and IsTakeWorkLoadUser
 * are nullable, so each can be left null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetWorkerToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public int ActorId { get; set; }
        public bool? IsTrusted { get; set; }
        public int? UserWorkLoad { get; set; }
        public bool? IsTakeWorkLoadUser { get; set; }
    }
}

/*
 * Pairs one task id with a single user id, both required ints.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetCheckerInputDto
    {
        public int TaskId { get; set; }
        public int UserId { get; set; }
    }
}

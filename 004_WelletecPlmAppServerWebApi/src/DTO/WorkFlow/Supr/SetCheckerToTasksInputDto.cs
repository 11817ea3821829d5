/*
 * Pairs several task ids with one ActorId, which is nullable and may stay unset.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetCheckerToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public int? ActorId { get; set; }
    }
}

/*
 * Holds a task id and a user id, both 0 unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class FireCheckerInputDto
    {
        public int TaskId { get; set; }
        public int UserId { get; set; }
    }
}

/*
 * Holds a task id and a user id, both left at 0 unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DelFavTaskInputDto
    {
        public int TaskId { get; set; }
        public int UserId { get; set; }
    }
}

/*
 * Carries a user id and two optional arrays, either of which may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetSubscribedTasksInputDto
    {
        public int UserId { get; set; }
        public int[]? StateList { get; set; }
        public string[]? AttrList { get; set; }
    }
}

/*
 * Request holding a user id, a list of integer state values and a list of attribute names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetIncomingTasksInputDto
    {
        public int UserId { get; set; }
        public int[] StateList { get; set; }
        public string[] AttrList { get; set; }
    }
}

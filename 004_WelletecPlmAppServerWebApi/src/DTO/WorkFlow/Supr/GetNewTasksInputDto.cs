/*
 * Holds a user id and an attribute-name array, which is null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetNewTasksInputDto
    {
        public int UserId { get; set; }
        public string[] AttrList { get; set; }
    }
}

/*
 * Holds a user id, a year and an attribute list that is null when absent.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetArchivedTasksInputDto
    {
        public int UserId { get; set; }
        public int Year { get; set; }
        public string[] AttrList { get; set; }
    }
}

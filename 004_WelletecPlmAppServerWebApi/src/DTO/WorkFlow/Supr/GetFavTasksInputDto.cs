/*
 * Request holding an integer user id and a list of attribute names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetFavTasksInputDto
    {
        public int UserId { get; set; }
        public string[] AttrList { get; set; }
    }
}

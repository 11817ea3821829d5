/*
 * Adds an integer Mode to the favourite-task request, inheriting UserId and AttrList.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetFavTasksWithModeInputDto : GetFavTasksInputDto
    {
        public int Mode { get; set; }
    }
}

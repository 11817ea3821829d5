/*
 * Extends GetArchivedTasksInputDto with an int Mode that defaults to 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetArchivedTasksWithModeInputDto : GetArchivedTasksInputDto
    {
        public int Mode { get; set; }
    }
}

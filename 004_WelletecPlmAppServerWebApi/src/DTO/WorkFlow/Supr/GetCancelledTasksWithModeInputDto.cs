/*
 * Extends GetCancelledTasksInputDto with an int Mode that defaults to 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetCancelledTasksWithModeInputDto : GetCancelledTasksInputDto
    {
        public int Mode { get; set; }
    }
}

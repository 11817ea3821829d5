/*
 * Adds an integer Mode to the inherited user id and nullable arrays.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetSubscribedTasksWithModeInputDto: GetSubscribedTasksInputDto
    {
        public int Mode { get; set; }
    }
}

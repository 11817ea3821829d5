/*
 * Adds an integer Mode to the incoming-task request, inheriting UserId, StateList and AttrList.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetIncomingTasksWithModeInputDto : GetIncomingTasksInputDto
    {
        public int Mode { get; set; }
    }
}

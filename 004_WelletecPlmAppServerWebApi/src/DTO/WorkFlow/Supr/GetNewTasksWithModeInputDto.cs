/*
 * Adds an integer Mode, default zero, to the new-task request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetNewTasksWithModeInputDto : GetNewTasksInputDto
    {
        public int Mode { get; set; }
    }
}

/*
 * Extends GetTasksInputDto with an int Mode, which is 0 unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTasksWithModeInputDto : GetTasksInputDto
    {
        public int Mode { get; set; }
    }
}

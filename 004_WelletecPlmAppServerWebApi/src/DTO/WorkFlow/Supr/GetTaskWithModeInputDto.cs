/*
 * Adds an int Mode to the TaskId and AttrList inherited from GetTaskInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetTaskWithModeInputDto : GetTaskInputDto
{
    public int Mode { get; set; }
}

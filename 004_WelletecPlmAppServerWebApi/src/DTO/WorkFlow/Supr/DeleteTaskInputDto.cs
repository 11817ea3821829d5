/*
 * Holds a task id and a WithSubTasks flag that is false when absent.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteTaskInputDto
    {
        public int TaskId { get; set; }
        public bool WithSubTasks { get; set; }
    }
}

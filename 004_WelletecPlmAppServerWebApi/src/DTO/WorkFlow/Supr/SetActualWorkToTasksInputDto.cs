/*
 * Pairs an array of task ids with one shared Work value; TaskIds stays null until set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetActualWorkToTasksInputDto
    {
        public int[] TaskIds { get; set; }
        public double Work { get; set; }
    }
}

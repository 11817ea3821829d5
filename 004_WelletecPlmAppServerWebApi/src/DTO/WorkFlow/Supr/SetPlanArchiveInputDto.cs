/*
 * Pairs a task id with an Extract bool that is false unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetPlanArchiveInputDto
    {
        public int TaskId { get; set; }
        public bool Extract { get; set; }
    }
}

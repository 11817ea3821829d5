/*
 * Pairs one task id with a PlanWork amount held as a double.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetPlanWorkInputDto
    {
        public int TaskId { get; set; }
        public double PlanWork { get; set; }
    }
}

/*
 * Wraps an array of PlanParameter entries, which stays null until a caller sets it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using Welletec.Plm.AppServer.Contracts.DTO.Workflow;

    public class SetTaskPlanParametersInputDto
    {
        public PlanParameter[] PlanParameters { get; set; }
    }
}

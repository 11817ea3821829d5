/*
 * Input for setting a stage's term limits. Every field is nullable, so a caller may send any
 * subset.
 */
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems
{
    public class SetStageTermInputDto
    {
        public int? TimeLimit { get; set; }
        public DateTime? PlanEnd { get; set; }
        public int? TimeConstraint { get; set; }
        /// <summary>
        /// Uses LimitPointTypes, as FromBpStart does in V4_GetAttachStagesIntoBProcessOutputDto.
        /// </summary>
        public LimitPointTypes? FromBpStrat { get; set; }
    }
}

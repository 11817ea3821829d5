/*
 * Carries a task id with plan start, plan finish and plan duration, none nullable, so unset dates
 * read as DateTime.MinValue and an unset duration reads as zero.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class SetPlanDatesInputDto
    {
        public int TaskId { get; set; }
        public DateTime PlanStartDate { get; set; }
        public DateTime PlanFinishDate { get; set; }
        public double PlanDuration { get; set; }
    }
}

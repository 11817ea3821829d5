/*
 * Carries the editable fields of one task: topic, description, author, plan start, deadline,
 * priority, calculation direction and begin restriction.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    using System;

    public class UpdateMilestoneInputDto
    {
        public int TaskId { get; set; }
        public string Topic { get; set; }
        public string Description { get; set; }
        public int AuthorId { get; set; }
        public DateTime PlanStartDate { get; set; }
        /// <summary>
        /// Deadline alone is nullable here, so it can be left null, while PlanStartDate always
        /// holds a value and reads as DateTime.MinValue when unset.
        /// </summary>
        public DateTime? Deadline { get; set; }
        public int Priority { get; set; }
        public int CalcDirection { get; set; }
        public int BeginRestriction { get; set; }
    }
}

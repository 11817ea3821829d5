/*
 * Carries the input for a plan under ParentId at ChildPos. Its properties match NewTaskInputDto
 * one for one, except that PlanName stands in for Topic and State stands in for TaskState.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class NewPlanInputDto
    {
        public int ParentId { get; set; }

        public int ChildPos { get; set; }

        public string PlanName { get; set; }
         
        public string Description { get; set; }

        public int AuthorId { get; set; }

        public double PlanDuration { get; set; }

        public DateTime PlanStartDate { get; set; }
        
        public DateTime PlanFinishDate { get; set; }

        /// <summary>
        /// Deadline, StartDate and FinishDate are nullable and can stay null. The planned dates are
        /// plain DateTime and hold DateTime.MinValue when unassigned.
        /// </summary>
        public DateTime? Deadline { get; set; }

        public double Duration { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? FinishDate { get; set; }

        public int Priority { get; set; }

        public int Completion { get; set; }

        public int State { get; set; }

        public int CalcDirection { get; set; }
        
        public int BeginRestriction { get; set; }
        
        public int EndRestriction { get; set; }
    }
}

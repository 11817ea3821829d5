/*
 * Carries the input for a task under ParentId at position ChildPos. It holds the topic and
 * description, the author, a planned duration with planned start and finish, an optional deadline,
 * actual start and finish, an actual duration, and int codes for priority, completion, state, calc
 * direction and the begin and end restrictions.
 */
using System;
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class NewTaskInputDto
    {
        public int ParentId { get; set; }

        public int ChildPos { get; set; }

        public string Topic { get; set; }
         
        public string Description { get; set; }

        public int AuthorId { get; set; }

        public double PlanDuration { get; set; }

        /// <summary>
        /// The class does not relate PlanDuration to the two planned dates, and it does not check
        /// that the planned finish falls on or after the planned start.
        /// </summary>
        public DateTime PlanStartDate { get; set; }
        
        public DateTime PlanFinishDate { get; set; }

        public DateTime? Deadline { get; set; }

        public double Duration { get; set; }

        public DateTime? StartDate { get; set; }
        
        public DateTime? FinishDate { get; set; }

        public int Priority { get; set; }

        public int Completion { get; set; }

        public int TaskState { get; set; }

        public int CalcDirection { get; set; }
        
        public int BeginRestriction { get; set; }
        
        public int EndRestriction { get; set; }
    }
}

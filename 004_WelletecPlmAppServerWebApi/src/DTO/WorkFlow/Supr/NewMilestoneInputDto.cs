/*
 * Carries the input for a milestone under ParentId at ChildPos: text, author, planned start, an
 * optional deadline and start, and int codes for priority, state, calc direction and begin
 * restriction. Unlike NewTaskInputDto, it has no durations, finish dates, completion or end
 * restriction.
 */
using System;
using Welletec.Plm.Common.Mapping;
using OpenTableAttribute = Welletec.Plm.Common.Mapping.OpenTableAttribute;
using TableAttribute = Welletec.Plm.Common.Mapping.TableAttribute;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class NewMilestoneInputDto
    {
        public int ParentId { get; set; }

        public int ChildPos { get; set; }

        public string Topic { get; set; }
         
        public string Description { get; set; }

        public int AuthorId { get; set; }

        public DateTime PlanStartDate { get; set; }

        public DateTime? Deadline { get; set; }

        public DateTime? StartDate { get; set; }

        public int Priority { get; set; }

        public int TaskState { get; set; }

        public int CalcDirection { get; set; }

        public int BeginRestriction { get; set; }
    }
}

/*
 * Request body for updating a task with its topic, description, author, planned duration and
 * dates, deadline, priority, completion and scheduling settings. Deadline is the only nullable
 * value here, so every other field always has a value when the object is built.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// Входные данные для метода обновления задачи
    /// </summary>
    public class UpdateTaskInputDto
    {
        public int TaskId { get; set; }
        public string Topic { get; set; }
        public string Description { get; set; }
        public int AuthorId { get; set; }
        /// <summary>
        /// A double, so the planned duration can hold a fractional amount.
        /// </summary>
        public double PlanDuration { get; set; }
        public DateTime PlanStartDate { get; set; }
        public DateTime PlanFinishDate { get; set; }
        /// <summary>
        /// Nullable, so a task can be updated with no deadline set.
        /// </summary>
        public DateTime? Deadline { get; set; }
        public int Priority { get; set; }
        public int Completion { get; set; }
        /// <summary>
        /// These three settings are plain integers with no enum type attached.
        /// </summary>
        public int CalcDirection { get; set; }
        public int BeginRestriction { get; set; }
        public int EndRestriction { get; set; }
    }
}

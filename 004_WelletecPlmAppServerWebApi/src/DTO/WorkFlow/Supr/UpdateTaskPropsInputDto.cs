/*
 * Request body for updating a task's properties only: the same fields as the full task update,
 * minus the planned duration, planned dates and completion.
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
    public class UpdateTaskPropsInputDto
    {
        public int TaskId { get; set; }
        public string Topic { get; set; }
        public string Description { get; set; }
        public int AuthorId { get; set; }
        /// <summary>
        /// Nullable, so the deadline can be left empty.
        /// </summary>
        public DateTime? Deadline { get; set; }
        public int Priority { get; set; }
        public int CalcDirection { get; set; }
        public int BeginRestriction { get; set; }
        public int EndRestriction { get; set; }
    }
}

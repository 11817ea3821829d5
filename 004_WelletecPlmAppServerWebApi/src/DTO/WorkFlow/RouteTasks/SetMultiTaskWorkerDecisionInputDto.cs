/*
 * Request body for recording a worker's decision on a multi-task, with an optional comment.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    /// <summary>
    /// Comment starts as an empty string, so a request that leaves it out yields an empty text and
    /// not null.
    /// </summary>
    public sealed class SetMultiTaskWorkerDecisionInputDto
    {
        /// <summary>
        /// Результат выполнения задания
        /// </summary>
        [Required]
        public global::AppServer.Contracts.Enums.Workflow.UpdateMultitaskDecisionTypes Decision { get; set; }

        /// <summary>
        /// Комментарий к выполнению задания
        /// </summary>
        public string Comment { get; set; } = string.Empty;
    }
}

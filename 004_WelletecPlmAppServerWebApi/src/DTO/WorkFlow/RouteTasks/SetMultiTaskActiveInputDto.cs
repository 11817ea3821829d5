/*
 * Request body with a single flag that turns a multi-task on or off.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks
{
    public sealed class SetMultiTaskActiveInputDto
    {
        [Required]
        public bool IsActive { get; set; }
    }
}

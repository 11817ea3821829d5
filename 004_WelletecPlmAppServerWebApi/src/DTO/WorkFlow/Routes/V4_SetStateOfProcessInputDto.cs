/*
 * Carries a target process state; Required passes for any value of the non-nullable enum, so an
 * omitted State arrives as its zero member.
 */
using System.ComponentModel.DataAnnotations;

using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes
{
    public sealed class V4_SetStateOfProcessInputDto
    {
        [Required]
        public ProcessStates State { get; set; }
    }
}

/*
 * Client input for an interactive run; validation requires the callback address and the run
 * settings, while batch data may be omitted.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RunInteractiveScriptInputDto
    {
        public CreateBatchDto? CreateBatchData { get; set; }

        [Required]
        public string CallbackServerAddress { get; set; }

        [Required]
        public RunScriptDto? RunScriptData { get; set; }
    }
}

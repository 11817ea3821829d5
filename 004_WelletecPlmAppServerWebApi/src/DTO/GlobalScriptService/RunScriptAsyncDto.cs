/*
 * Asynchronous run request; validation requires the callback address, the callback database name
 * and the run settings, while batch creation data is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RunScriptAsyncDto
    {
        public CreateBatchDto? CreateBatchData { get; set; }

        [Required]
        public string CallbackServerAddress { get; set; }

        [Required]
        public string CallbackDatabaseName { get; set; }

        [Required]
        public RunScriptDto RunScriptData { get; set; }
    }
}

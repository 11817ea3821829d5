/*
 * Multipart form that replaces a registered script; only the new content file is required, and
 * NewTypeId binds as zero when it is omitted.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ReplaceScriptDto
    {
        [Required]
        public IFormFile NewContent { get; set; }

        public string? NewExecuteFilePath { get; set; }

        public string? NewName { get; set; }

        public string? NewDescription { get; set; }

        public int NewTypeId { get; set; }

        public ScriptExecutionConfigDto? NewScriptExecutionConfig { get; set; }

        public int? NewScriptEncodingId { get; set; }
    }
}

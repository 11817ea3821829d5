/*
 * Replacement form like ReplaceScriptDto with a NewWorkArea value added; validation requires the
 * new content file.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ReplaceScriptDto_V5
    {
        [Required]
        public IFormFile NewContent { get; set; }

        public string? NewExecuteFilePath { get; set; }

        public string? NewName { get; set; }

        /// <summary>
        /// Non-nullable enum, so an omitted value binds as the enum's zero value.
        /// </summary>
        public ScriptWorkAreas NewWorkArea { get; set; }

        public string? NewDescription { get; set; }

        public int NewTypeId { get; set; }

        public ScriptExecutionConfigDto? NewScriptExecutionConfig { get; set; }

        public int? NewScriptEncodingId { get; set; }
    }
}

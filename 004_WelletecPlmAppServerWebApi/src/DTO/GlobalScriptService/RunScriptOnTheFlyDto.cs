/*
 * Multipart form that carries an uploaded script file together with the same run settings as
 * RunScriptDto, so a single request holds both the code and the way to run it.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RunScriptOnTheFlyDto
    {
        /// <summary>
        /// Only the file is required; ExecuteFilePath is non-nullable but not validated, and TypeId
        /// binds as zero if omitted.
        /// </summary>
        [Required]
        public IFormFile Content { get; set; }

        public string ExecuteFilePath { get; set; }

        public int TypeId { get; set; }

        public int? ScriptEncodingId { get; set; }

        public ScriptExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public string? ServerAddress { get; set; }

        public Guid? SessionGuid { get; set; }

        public string? DatabaseName { get; set; }

        public string? UserLogin { get; set; }

        public string? UserPassword { get; set; }

        public string? UserData { get; set; }

        public bool IsExclusiveRun { get; set; } = true;

        public int? RunScriptTimeOut { get; set; }
    }
}

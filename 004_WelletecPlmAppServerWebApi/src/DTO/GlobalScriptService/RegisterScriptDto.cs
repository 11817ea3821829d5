/*
 * Multipart form for registering a script: validation requires the uploaded Content file, while
 * the execution config and encoding id are optional.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RegisterScriptDto
    {
        [Required]
        public IFormFile Content { get; set; }

        public string? ExecuteFilePath { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public int TypeId { get; set; }

        [MultipartJson]
        public ScriptExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public int? ScriptEncodingId { get; set; }
    }
}

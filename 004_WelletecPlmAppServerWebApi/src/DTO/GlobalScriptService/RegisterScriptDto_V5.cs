/*
 * Registration form like RegisterScriptDto with an added WorkArea value; the execution config and
 * encoding id stay nullable.
 */
using Welletec.Plm.AppServer.WebApi.Attributes;
using Welletec.Plm.AppServer.WebApi.Enums;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RegisterScriptDto_V5
    {
        public IFormFile Content { get; set; }

        public string? ExecuteFilePath { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A single work area, whereas RegisterScriptTypeDto_V5 takes a list of them.
        /// </summary>
        public ScriptWorkAreas WorkArea { get; set; }

        public string? Description { get; set; }

        public int TypeId { get; set; }

        [MultipartJson]
        public ScriptExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public int? ScriptEncodingId { get; set; }
    }
}

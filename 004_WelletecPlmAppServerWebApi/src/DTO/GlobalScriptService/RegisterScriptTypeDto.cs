/*
 * Request to register a script type with a name, file extension, optional execution config and
 * encoding id, and exactly one work area.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RegisterScriptTypeDto
    {
        public string Name { get; set; }

        public string? Description { get; set; }

        public string Extension { get; set; }

        public ScriptTypeExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public int? ScriptEncodingId { get; set; }

        public ScriptWorkAreas ScriptWorkArea { get; set; }
    }
}

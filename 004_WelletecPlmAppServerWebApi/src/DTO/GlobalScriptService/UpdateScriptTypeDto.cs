/*
 * Request replacing a script type's name, description, extension, execution config, optional
 * encoding id and single work area; an omitted work area becomes the enum's zero value.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class UpdateScriptTypeDto
    {
        public string NewName { get; set; }
        public string NewDescription { get; set; }
        public string NewExtension { get; set; }
        public ScriptTypeExecutionConfigDto NewScriptExecutionConfig { get; set; }
        public int? NewScriptEncodingId { get; set; }
        public ScriptWorkAreas NewScriptWorkArea { get; set; }
    }
}

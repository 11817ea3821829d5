/*
 * Update request for a script type in which every field except IsVisual is nullable and work areas
 * come as a list. IsVisual is false when omitted, because a plain bool has no absent state.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class UpdateScriptTypeDto_V5
    {
        public string? NewName { get; set; }
        public string? NewDescription { get; set; }
        public string? NewExtension { get; set; }
        public ScriptTypeExecutionConfigDto? NewScriptExecutionConfig { get; set; }
        public int? NewScriptEncodingId { get; set; }
        public List<ScriptWorkAreas>? NewScriptWorkAreas { get; set; }
        public bool IsVisual { get; set; }
    }
}

/*
 * Has the same fields as UpdateScriptDto plus NewWorkArea, a single ScriptWorkAreas value that
 * falls back to the enum's zero value when omitted.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class UpdateScriptDto_V5
{
    public string NewName { get; set; } = null!;
    public ScriptWorkAreas NewWorkArea { get; set; }
    public string? NewDescription { get; set; }
    public ScriptExecutionConfigDto NewScriptExecutionConfig { get; set; } = null!;
    public int? NewScriptEncodingId { get; set; }
}

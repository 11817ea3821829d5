/*
 * Request carrying a script's new name, execution config, optional description and optional
 * encoding id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class UpdateScriptDto
{
    public string NewName { get; set; } = null!;
    public string? NewDescription { get; set; }
    public ScriptExecutionConfigDto NewScriptExecutionConfig { get; set; } = null!;
    public int? NewScriptEncodingId { get; set; }
}

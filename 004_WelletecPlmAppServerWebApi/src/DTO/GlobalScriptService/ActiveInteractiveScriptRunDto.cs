/*
 * Carries one interactive script run: the script's name, id and optional description, its batch
 * Guid, a callback database name and its list of requests.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ActiveInteractiveScriptRunDto
{
    public string ScriptName { get; set; } = string.Empty;

    public Guid BatchGuid { get; set; }

    public int ScriptId { get; set; }
    
    public string? ScriptDescription { get; set; }

    public string CallbackDatabaseName { get; set; } = string.Empty;

    public List<InteractiveScriptRequestDto> Requests { get; set; } = [];
}

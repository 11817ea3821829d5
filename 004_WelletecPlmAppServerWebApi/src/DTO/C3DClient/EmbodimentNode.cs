using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.C3DClient;

/// <summary>
/// The embodiment tree the C3D service answers for a cached model, kept as the service sent it.
/// </summary>
public class EmbodimentNode
{
    [JsonExtensionData]
    public Dictionary<string, JsonElement> Properties { get; set; } = new();
}

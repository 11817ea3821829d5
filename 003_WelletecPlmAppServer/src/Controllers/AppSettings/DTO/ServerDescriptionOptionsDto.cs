/*
 * Identifier is initialised, so an absent key reads back as string.Empty, not null.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class ServerDescriptionOptionsDto
{
    [JsonPropertyName("Identifier")]
    public string Identifier { get; set; } = string.Empty;
}

/*
 * Pool size limit and a detailed-log switch; missing keys read as 0 and false.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class ServerOptionsDto
{
    [JsonPropertyName("MaxPoolSize")]
    public int MaxPoolSize { get; set; }

    [JsonPropertyName("WriteDetailLog")]
    public bool WriteDetailLog { get; set; }
}

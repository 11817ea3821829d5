/*
 * Request limits whose defaults apply only to keys missing from the file: 1024 * 1024 is 1,048,576
 * bytes, and the header count default is 200.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class KestrelLimitsOptionsDto
{
    [JsonPropertyName("MaxConcurrentConnections")]
    public int? MaxConcurrentConnections { get; set; }

    [JsonPropertyName("MaxRequestLineSize")]
    public int MaxRequestLineSize { get; set; } = 1024 * 1024;

    [JsonPropertyName("MaxRequestHeadersTotalSize")]
    public int MaxRequestHeadersTotalSize { get; set; } = 1024 * 1024;

    [JsonPropertyName("MaxRequestHeaderCount")]
    public int MaxRequestHeaderCount { get; set; } = 200;

    /// <summary>
    /// Computed in int: the 314,572,800 before the division stays below int.MaxValue, and the
    /// result is 30 MiB.
    /// </summary>
    [JsonPropertyName("MaxRequestBodySize")]
    public long? MaxRequestBodySize { get; set; } = 100 * 1024 * 1024 * 3 / 10; // 31457280

    /// <summary>
    /// System.Text.Json writes this TimeSpan as the string "00:00:30".
    /// </summary>
    [JsonPropertyName("RequestHeadersTimeout")]
    public TimeSpan? RequestHeadersTimeout { get; set; } = TimeSpan.FromSeconds(30);
}

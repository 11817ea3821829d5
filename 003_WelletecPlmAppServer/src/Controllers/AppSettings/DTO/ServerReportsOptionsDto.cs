/*
 * MaxDegreeOfParallelism is 20 only when the key is absent; explicit values, even 0, are kept.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class ServerReportsOptionsDto
{
    [JsonPropertyName("MaxDegreeOfParallelism")]
    public int MaxDegreeOfParallelism { get; set; } = 20;
}

/*
 * Receives a batch's status as JSON; JsonPropertyName maps the wire names id, lastModified and
 * jobs onto Guid, Modified and Items, alongside state, created and timeToLive.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class BatchStatusDto
{
    [JsonPropertyName("id")]
    public Guid Guid { get; set; }

    [JsonPropertyName("state")]
    public string State { get; set; }

    [JsonPropertyName("created")]
    public DateTimeOffset Created { get; set; }

    [JsonPropertyName("lastModified")]
    public DateTimeOffset? Modified { get; set; }

    [JsonPropertyName("timeToLive")]
    public TimeSpan TimeToLive { get; set; }

    [JsonPropertyName("jobs")]
    public JobStatusDto[] Items { get; set; }
}

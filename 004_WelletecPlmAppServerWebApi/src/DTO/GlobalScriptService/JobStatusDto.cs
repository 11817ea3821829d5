/*
 * Job status exchanged as JSON with explicit lowercase keys, giving an id, name, source GUID,
 * state, start and finish times, and result text.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class JobStatusDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        /// <summary>
        /// JSON keys differ from the property names here: "sourceId" for FolderGuid, "stated" for
        /// Started and "finished" for Completed.
        /// </summary>
        [JsonPropertyName("sourceId")]
        public Guid FolderGuid { get; set; }

        [JsonPropertyName("state")]
        public string? State { get; set; }

        [JsonPropertyName("stated")]
        public DateTimeOffset? Started { get; set; }

        [JsonPropertyName("finished")]
        public DateTimeOffset? Completed { get; set; }

        [JsonPropertyName("result")]
        public string? Result { get; set; }
    }
}

/*
 * Envelope of a message taken from the queue: an event type, a raw data string and two timestamps
 * kept as strings.
 */
namespace Welletec.Plm.AppServer.SSO.DTO
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Common;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто сообщения, полученного из очереди
    /// </summary>
    public sealed class MessageBodyDto
    {
        [MQEventTypes]
        [JsonPropertyName("type")]
        public MQEventTypes Type { get; set; }

        [JsonPropertyName("data")]
        public string Data { get; set; }

        /// <summary>
        /// Required: null, empty or blank text fails NotEmpty, and the text must also parse as
        /// DateTime.
        /// </summary>
        [NotEmpty]
        [DateTime]
        [JsonPropertyName("timestamp")]
        public string CurrentSyncVersion { get; set; }

        /// <summary>
        /// Optional: null passes, but any present value, even an empty one, must parse as DateTime.
        /// </summary>
        [DateTime]
        [JsonPropertyName("prevTimestamp")]
        public string PreviewSyncVersion { get; set; }
    }
}

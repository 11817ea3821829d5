namespace Welletec.Plm.AppServer.SSO.DTO
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Схема пэйлоада получения сообщений из очереди RabbitMQ (dotnetName/get)
    /// </summary>
    public sealed class GetMessagesFromQueuePayloadDto
    {
        /// <summary>
        /// Количество сообщений для получения
        /// </summary>
        [JsonPropertyName("count")]
        public int Count { get; set; }

        /// <summary>
        /// Режим обработки сообщения
        /// <para>Если указать 'ack_requeue_true', сообщение вернется в очередь.</para>
        /// <para>Если указать 'ack_requeue_false', сообщение будет утеряно. </para>
        /// </summary>
        [JsonPropertyName("ackmode")]
        public string AckMode { get; set; }

        /// <summary>
        /// Определяет, как будет закодирована полезная нагрузка сообщения в получаемых данных.
        /// </summary>
        [JsonPropertyName("encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// Explicit parameterless constructor, so the serializer can create the object.
        /// </summary>
        public GetMessagesFromQueuePayloadDto()
        { }
    }
}

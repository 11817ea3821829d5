namespace Welletec.Plm.AppServer.SSO.DTO
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто стандартного представления сообщения очереди rabbit mq как в веб-интерфейсе управления, так и через http-запросы
    /// </summary>
    public sealed class RabbitMQMessageDto
    {
        /// <summary>
        /// Размер пэйлоада сообщения
        /// </summary>
        [JsonPropertyName("payload_bytes")]
        public int PayloadBytesCount { get; set; }

        /// <summary>
        /// Флаг возврата сообщения
        /// </summary>
        [JsonPropertyName("redelivered")]
        public bool RedeliveredMessage { get; set; }

        /// <summary>
        /// Наименование exchange через который пришло сообщение
        /// </summary>
        [JsonPropertyName("exchange")]
        public string ExchangeName { get; set; }

        /// <summary>
        /// Ключ маршрутизации сообщения
        /// </summary>
        [JsonPropertyName("routing_key")]
        public string RoutingKey { get; set; }

        /// <summary>
        /// Количество оставшихся в очереди сообщений
        /// </summary>
        [JsonPropertyName("message_count")]
        public int CountSubsequentMessages { get; set; }

        /// <summary>
        /// Свойства сообщения, например, content_type или delivery_mode (не рассматриваются)
        /// </summary>
        [JsonPropertyName("properties")]
        public object Properties { get; set; }

        /// <summary>
        /// Raw payload text; Payload carries no JSON name and is not read from or written to JSON,
        /// so it is filled elsewhere from this text.
        /// </summary>
        [JsonPropertyName("payload")]
        public string JsonPayload { get; set; }

        /// <summary>
        /// Тело сообщения
        /// </summary>
        [JsonIgnore]
        public ResponseMessageDto Payload { get; set; }

        /// <summary>
        /// Кодировка пэйлоада сообщения. Обычно 'string'
        /// </summary>
        [JsonPropertyName("payload_encoding")]
        public string PayloadEncoding { get; set; }
    }
}

namespace Welletec.Plm.AppServer.SSO.DTO
{
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Стандартное представление ответа системы SSO сервиса очереди rabbit mq
    /// </summary>
    public sealed class ResponseMessageDto
    {
        /// <summary>
        /// Тип ответного сообщения
        /// </summary>
        [JsonPropertyName("code")]
        public ResponseMessageTypes Type { get; set; }

        /// <summary>
        /// Сообщение об ошибке
        /// <para><see cref="ResponseMessageTypes.Success"/> = 0: Значение поля отсутствует</para>
        /// <para><see cref="ResponseMessageTypes.Warning"/> = 1: Значение поля отсутствует</para>
        /// <para><see cref="ResponseMessageTypes.Error"/> = 2: Содержит описание ошибки</para>
        /// </summary>
        [JsonPropertyName("description")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Отметка времени
        /// </summary>
        [JsonPropertyName("timestamp")]
        public DateTimeOffset TimeGenerated { get; set; }

        /// <summary>
        /// Обрабатываемая очередь
        /// </summary>
        [JsonPropertyName("queue")]
        public string QueueName { get; set; }

        /// <summary>
        /// Оригинальное сообщение пришедшее в запросе
        /// </summary>
        [JsonPropertyName("data")]
        public string OriginalMessage { get; set; }
    }
}

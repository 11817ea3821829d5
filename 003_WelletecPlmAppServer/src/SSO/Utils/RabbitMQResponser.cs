/*
 * Builds error replies for one received message from that message's properties and channel.
 * CanSendResponse decides whether a reply is due. SendResponseFromResult serializes the reply
 * together with the caller-set OriginalMessage, publishes it and records it in a file.
 */
using System.Text;
using CSharpFunctionalExtensions;
using RabbitMQ.Client;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.JsonValidation;

namespace Welletec.Plm.AppServer.SSO.Utils
{
    /// <summary>
    /// Answers a failed SSO message on its reply queue (ReplyTo) with a ResponseMessageDto: the error, the queue and
    /// the original message; each answer is also written to the SyncLogs folder (FileLogResponser).
    /// </summary>
    public sealed class RabbitMQResponser
    {
        private readonly IBasicProperties _properties;
        private readonly IModel _channel;
        private readonly string _queueName;

        public RabbitMQResponser(IBasicProperties properties, IModel channel, string queueName)
        {
            _properties = properties;
            _channel = channel;
            _queueName = queueName;
        }

        public string OriginalMessage { get; set; }

        /// <summary>
        /// A reply is due only for a failure whose incoming message named a reply queue.
        /// </summary>
        public bool CanSendResponse(Result result) => result.IsFailure && !string.IsNullOrEmpty(_properties.ReplyTo);

        public bool CanSendResponse<T>(Result<T> result) => result.IsFailure && !string.IsNullOrEmpty(_properties.ReplyTo);

        /// <summary>
        /// Expects a failed result, because reading Error of a successful Result throws in
        /// CSharpFunctionalExtensions.
        /// </summary>
        public void SendResponseFromResult(Result result, ResponseMessageTypes type) => Send(result.Error, type);

        public void SendResponseFromResult<T>(Result<T> result, ResponseMessageTypes type) => Send(result.Error, type);

        private void Send(string error, ResponseMessageTypes type)
        {
            // Taking Value throws if serialization failed, and then nothing is published or
            // logged.
            var json = JsonFunctionalSerializer.TrySerialize(new ResponseMessageDto
            {
                Type = type,
                ErrorMessage = error,
                TimeGenerated = DateTimeOffset.Now,
                QueueName = _queueName,
                OriginalMessage = OriginalMessage
            }).Value;

            var properties = _channel.CreateBasicProperties();
            properties.Persistent = true;
            // The incoming CorrelationId is copied so that the sender can match the reply to its
            // message.
            properties.CorrelationId = _properties.CorrelationId;
            // The default exchange routes by queue name, so the reply goes straight to the ReplyTo
            // queue.
            _channel.BasicPublish(exchange: "", routingKey: _properties.ReplyTo, basicProperties: properties, body: Encoding.UTF8.GetBytes(json));
            // The file record is written only after a publish that did not throw.
            FileLogResponser.WriteRecord(json, type, _queueName);
        }
    }
}

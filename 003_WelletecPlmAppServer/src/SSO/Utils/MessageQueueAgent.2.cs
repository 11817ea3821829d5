/*
 * Consumes messages from the given RabbitMQ queue and applies each one to the database tied to
 * that queue. For each delivery, the handler waits for the server license, checks that
 * synchronization is allowed, and deserializes the body. It then compares the body's previous sync
 * version with the stored one, builds and dispatches a command, and finally stores the new
 * version. Failures are answered through a responser to a fixed error queue. The handler, the
 * reset routine and Dispose all share the current DI scope, the `Messages` dispatcher and the
 * client session. The agent must be constructed, then started once, and later disposed.
 */
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.AppServices;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using Welletec.Plm.Common.Log;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.Text;

namespace Welletec.Plm.AppServer.SSO.Utils
{
    /// <summary>
    /// Агент фоновой обработки сообщений из очереди
    /// </summary>
    public sealed class MessageQueueAgent : IDisposable
    {
        #region Fields

        /// <summary>
        /// Название очереди для обработки ошибок во время фоновой синхронизации с ОСА из СПДС
        /// </summary>
        private static readonly string _rpcResponsesQueueName = "2AA1FFD15BC948B39B1A017A4CF227B3-CAS-SynchronizationErrors";

        /// <summary>
        /// Объект канала для общения с RabbitMQ
        /// </summary>
        private readonly IModel _channel;

        /// <summary>
        /// Сервис инфраструктуры RabbitMQ
        /// </summary>
        private readonly RabbitMQInfrastructureService _rabbitMQInfrastructureService;

        /// <summary>
        /// Название очереди для взаимодействия между системами ОСА из СПДС
        /// </summary>
        private readonly string _queueName;

        /// <summary>
        /// Название базы данных
        /// </summary>
        private readonly string _databaseName;

        /// <summary>
        /// Область жизни DI
        /// </summary>
        private IServiceScope? _serviceScope;

        /// <summary>
        /// Обработчик сообщений из очереди
        /// </summary>
        private Messages _messages;

        /// <summary>
        /// Токен отмены фонового сервиса
        /// </summary>
        private CancellationToken _stoppingToken;

        /// <summary>
        /// Значение, указывающее на то, что были освобождены управляемые ресурсы
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Клиентская сессия
        /// </summary>
        private ClientSession _clientSession;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Создает новый объект <see cref="MessageQueueAgent"/>
        /// </summary>
        /// <param name="channel">Объект канала для общения с RabbitMQ</param>
        /// <param name="queueName">Название очереди для взаимодействия между системами ОСА из СПДС</param>
        /// <param name="rabbitMQInfrastructureService">Сервис инфраструктуры RabbitMQ</param>
        /// <param name="serviceScope">Область жизни DI</param>
        public MessageQueueAgent(IModel channel, string queueName, RabbitMQInfrastructureService rabbitMQInfrastructureService, IServiceScope serviceScope)
        {
            _channel = channel;
            _queueName = queueName;
            _rabbitMQInfrastructureService = rabbitMQInfrastructureService;
            _serviceScope = serviceScope;
            IServiceProvider serviceProvider = serviceScope.ServiceProvider;
            // The result is null-forgiven and used straight away, so the agent relies on the
            // manager returning a session for a freshly generated GUID key.
            SessionManager sessionManager = serviceProvider.GetService<SessionManager>()!;
            _clientSession = sessionManager.GetSessionAndUpdateTime(Guid.NewGuid().ToString())!;
            // The database name is derived from the queue name. It is kept so that `Messages`
            // instances rebuilt later, and log texts, refer to the same database.
            _databaseName = rabbitMQInfrastructureService.GetSyncDatabaseNameBySyncQueueName(queueName);
            // The dispatcher is bound to this scope's provider. `ResetClientSession` replaces it
            // whenever the scope is recreated.
            _messages = new Messages(serviceProvider, _clientSession, _databaseName);
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Запустить процесс фоновой обработки сообщений из очереди
        /// </summary>
        /// <param name="stoppingToken">Токен отмены</param>
        public void Start(CancellationToken stoppingToken)
        {
            // The token is stored because every `Dispatch` in the handler uses it. A second call
            // to `Start` would attach another consumer to the same queue.
            _stoppingToken = stoppingToken;
            AsyncEventingBasicConsumer consumer = new(_channel);
            consumer.Received += ConsumerReceivedHandlerAsync;
            // Automatic acknowledgement is off. The handler acknowledges each delivery itself in
            // its finally block.
            _channel.BasicConsume(_queueName, false, consumer);
        }

        #endregion Public methods

        #region Event handlers

        /// <summary>
        /// Метод обработчик для принятия сообщения из очереди для рабочего пространства
        /// </summary>
        private async Task ConsumerReceivedHandlerAsync(object sender, BasicDeliverEventArgs e)
        {
            // No part of a message is processed until the server license has been loaded.
            await _rabbitMQInfrastructureService.WaitLoadServerLicenseAsync();

            // The sender's reply address is overwritten, so every response goes to the fixed error
            // queue. That queue is declared durable, non-exclusive and not auto-deleted on each
            // delivery before it is used.
            e.BasicProperties.ReplyTo = _rpcResponsesQueueName;
            _channel.QueueDeclare(e.BasicProperties.ReplyTo, true, false, false, null);
            RabbitMQResponser responser = new(e.BasicProperties, _channel, _queueName);

            try
            {
                byte[] bodyBytes = e.Body.ToArray();
                string originalMessage = Encoding.UTF8.GetString(bodyBytes);
                // The raw text is handed to the responser before any check, so it is available for
                // every response sent below.
                responser.OriginalMessage = originalMessage;
                Logger.LogText(Tags.TraceOsaInfo, $"Получено событие от брокера сообщений", $"Очередь: \"{e.RoutingKey}\"");
                // When synchronization is forbidden, the message is only logged. It is still
                // acknowledged in finally, so it is dropped without any response.
                bool canSync = _messages.Dispatch(new IsSyncSSOFromDatabaseQuery(), _stoppingToken);
                if (!canSync)
                {
                    Logger.LogText(Tags.TraceOsaInfo, $"В базе данных \"{_databaseName}\" установлен запрет на синхронизацию с ОСА", $"Очередь: \"{e.RoutingKey}\"");
                    return;
                }
                Result<MessageBodyDto> messageBody = JsonFunctionalSerializer.TryDeserialize<MessageBodyDto>(originalMessage);
                if (messageBody.IsFailure)
                {
                    string message = "Ошибка при десериализации тела сообщения от брокера сообщений";
                    if (responser.CanSendResponse(messageBody))
                    {
                        responser.SendResponseFromResult(messageBody, ResponseMessageTypes.DeserializingMessageBodyError);
                    }
                    Logger.LogText(Tags.TraceOsaResult, message, messageBody.Error);
                    return;
                }
                DateTime? currentSyncVersion = _messages.Dispatch(new GetCurrentSyncVersionQuery(), _stoppingToken);
                // Empty or whitespace text means no previous version. Text that `DateTime.Parse`
                // cannot read throws and ends up in the catch block as a critical error.
                DateTime? previewSyncVersion = string.IsNullOrWhiteSpace(messageBody.Value.PreviewSyncVersion) ? null : DateTime.Parse(messageBody.Value.PreviewSyncVersion);
                // The check uses nullable equality. If both sides are null, it passes. If the
                // store has 10:00 and the message says 09:00, or one side is null and the other is
                // not, it fails, unless the message type is a forced full sync.
                if (previewSyncVersion != currentSyncVersion && messageBody.Value.Type != MQEventTypes.ForcedSyncAllDataFromSSO)
                {
                    string message = "Ошибка несовпадения версий синхронизации между сервером приложений и системой ОСА";
                    string error = $"Версия синхронизации сервера приложений ({currentSyncVersion?.ToString("dd.MM.yyyy HH:mm:ss.fff") ?? "Отсутствует"}) не совпадает с предыдущей версией синхронизации с системой ОСА ({previewSyncVersion?.ToString("dd.MM.yyyy HH:mm:ss.fff") ?? "Отсутствует"})";
                    Logger.LogText(Tags.TraceOsaResult, message, error);
                    Result result = Result.Failure(error);
                    if (responser.CanSendResponse(result))
                    {
                        responser.SendResponseFromResult(result, ResponseMessageTypes.MismatchSyncVersionsError);
                    }
                    return;
                }
                // A failure here means the body could not be turned into a command, and it is
                // reported as a validation error.
                Result<ICommand> commandResult = CommandManager.CreateCommand(messageBody.Value);
                if (commandResult.IsFailure)
                {
                    string message = "Ошибка при попытке создания команды";
                    if (responser.CanSendResponse(commandResult))
                    {
                        responser.SendResponseFromResult(commandResult, ResponseMessageTypes.ValidationDataError);
                    }
                    Logger.LogText(Tags.TraceOsaResult, message, commandResult.Error);
                    return;
                }
                // A failed command is answered but not logged here, and the stored sync version is
                // left unchanged.
                Result result1 = _messages.Dispatch(commandResult.Value, _stoppingToken);
                if (result1.IsFailure)
                {
                    if (responser.CanSendResponse(result1))
                    {
                        responser.SendResponseFromResult(result1, ResponseMessageTypes.ProcessingDataError);
                    }
                    return;
                }
                // The stored version advances only after the command succeeds. The message's
                // current version becomes the value that the next message must send as its
                // previous version.
                SaveOrUpdateSyncVersionCommand syncVersionCommand = new(messageBody.Value.CurrentSyncVersion);
                Result syncVersionResult = _messages.Dispatch(syncVersionCommand, _stoppingToken);
                if (syncVersionResult.IsFailure)
                {
                    Logger.LogText(Tags.TraceOsaResult, "Ошибка при сохранении версии синхронизации", syncVersionResult.Error);
                    if (responser.CanSendResponse(syncVersionResult))
                    {
                        responser.SendResponseFromResult(syncVersionResult, ResponseMessageTypes.ProcessingDataError);
                    }
                }
            }
            catch (Exception ex)
            {
                // При возникновении критической ошибки удаляем старый scope
                ResetClientSession();
                string message = "Критическая ошибка работы фонового сервиса ОСА";
                Logger.LogText(Tags.TraceOsaException, message, ex.Message);
                Result result = Result.Failure(ex.Message);
                if (responser.CanSendResponse(result))
                {
                    responser.SendResponseFromResult(result, ResponseMessageTypes.CriticalError);
                }
                // The exception is rethrown after the response is sent, but the finally block
                // still acknowledges the delivery first, so it is not redelivered.
                throw;
            }
            finally
            {
                // This runs on every path, including early returns and the rethrow, so each
                // delivery is acknowledged once whatever the outcome.
                _channel.BasicAck(e.DeliveryTag, false);
                // This makes the handler finish asynchronously even when every step before it ran
                // synchronously.
                await Task.Yield();
            }
        }

        #endregion Event handlers

        #region Private methods

        /// <summary>
        /// Пересоздать сессию клиента
        /// </summary>
        private void ResetClientSession()
        {
            // This closes the authentication database session of the current client session if it
            // is open. Any exception from this step is swallowed, so the scope rebuild below
            // always runs.
            try
            {
                DbSessionProvider dbSessionProvider = _serviceScope!.ServiceProvider.GetService<DbSessionProvider>()!;
                var dbSession = dbSessionProvider.GetAuthDbSession(_clientSession);
                if (dbSession.IsOpen)
                {
                    dbSession.Close();
                }
            }
            catch
            {
            }
            finally
            {
                // The new scope is created from the old scope's provider before the old scope is
                // disposed. `Messages` is rebuilt on the new scope, while the same client session
                // object is kept and reset.
                var newServiceScope = _serviceScope!.ServiceProvider.CreateScope();
                _messages = new Messages(newServiceScope.ServiceProvider, _clientSession, _databaseName);
                _serviceScope?.Dispose();
                _serviceScope = newServiceScope;
                _clientSession.Reset();
            }
        }

        #endregion Private methods

        #region Dispose

        /// <summary>
        /// Реализация обязательного метода Dispose по шаблону Microsoft
        /// </summary>
        public void Dispose()
        {
            // The finalizer call is suppressed because the managed scope has already been released
            // here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Деструктор
        /// </summary>
        ~MessageQueueAgent()
        {
            // The finalizer path passes false, so the scope is not touched, since it may already
            // have been finalized.
            Dispose(false);
        }

        /// <summary>
        /// Освободить неуправляемые ресурсы текущего сервиса
        /// </summary>
        /// <param name="disposing">Признак необходимости Dispose</param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless. Only the current DI scope is released, and
            // the channel is not disposed here.
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                _serviceScope?.Dispose();
            }
            _disposed = true;
        }

        #endregion Dispose
    }
}

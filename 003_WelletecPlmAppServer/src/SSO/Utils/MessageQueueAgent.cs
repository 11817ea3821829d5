/*
 * Consumes synchronization messages from one RabbitMQ queue and applies them to the database tied
 * to that queue. Start registers an asynchronous consumer with manual acknowledgement. Each
 * delivery is handled one at a time under a semaphore, and passes through a license wait, a
 * permission check, JSON deserialization, a sync-version comparison, command creation and
 * dispatch, and finally saving the new sync version. A failure at any step is logged and, where
 * the responser allows it, reported to a fixed error reply queue. Every delivery that reaches the
 * processing block is acknowledged, whether it succeeded or not, and an unexpected exception
 * rebuilds the DI scope and dispatcher before being rethrown.
 */
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.AppServer.SSO.DomainModel.AppServices;
using Welletec.Plm.AppServer.SSO.DomainModel.Common;
using Welletec.Plm.AppServer.SSO.DomainModel.Utils;
using Welletec.Plm.AppServer.SSO.DTO;
using Welletec.Plm.AppServer.SSO.JsonValidation;
using CSharpFunctionalExtensions;
using Microsoft.Extensions.DependencyInjection;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.SSO.Utils
{
  using Common = Welletec.Plm.Common;
  public sealed class MessageQueueAgent : IDisposable
  {
    /// <summary>
    /// Fixed queue for error responses; it is written into each message's ReplyTo, replacing
    /// whatever the sender set there.
    /// </summary>
    private static readonly string _rpcResponsesQueueName = "2AA1FFD15BC948B39B1A017A4CF227B3-CAS-SynchronizationErrors";

    /// <summary>
    /// Dispatcher for queries and commands; it is not readonly because ResetClientSession replaces
    /// it together with the scope.
    /// </summary>
    private Messages _messages;
    private readonly IModel _channel;
    private readonly RabbitMQInfrastructureService _rabbitMQInfrastructureService;
    private readonly string _queueName;
    private readonly string _databaseName;

    /// <summary>
    /// Set by Start and used for the lock wait and for every dispatch; it holds the default token
    /// until Start runs.
    /// </summary>
    private CancellationToken _stoppingToken;

    private bool _disposed;
    /// <summary>
    /// Current DI scope; it is swapped for a fresh one after an unhandled processing error and
    /// disposed in Dispose.
    /// </summary>
    private IServiceScope _serviceScope;
    private ClientSession _clientSession;

    /// <summary>
    /// Initial and maximum count of one, so deliveries are processed strictly one after another.
    /// </summary>
    private readonly SemaphoreSlim _processingLock = new(1, 1);

    public MessageQueueAgent(IModel channel,
                      string queueName,
                      RabbitMQInfrastructureService rabbitMQInfrastructureService,
                      IServiceScope serviceScope)
    {
      _channel = channel;
      _queueName = queueName;
      _rabbitMQInfrastructureService = rabbitMQInfrastructureService;

      _serviceScope = serviceScope;
      var serviceProvider = serviceScope.ServiceProvider;

      var sessionManager = serviceProvider.GetService<SessionManager>();
      // Each agent gets its own client session keyed by a fresh GUID; the same session object is
      // kept for the agent's lifetime and only reset after errors.
      _clientSession = sessionManager.GetSessionAndUpdateTime(Guid.NewGuid().ToString(), null, null);
      _clientSession.IsUnicode = true;
      // The target database is derived from the queue name once, so one agent serves a single
      // database.
      _databaseName = rabbitMQInfrastructureService.GetSyncDatabaseNameBySyncQueueName(queueName);

      _messages = new Messages(serviceProvider, _clientSession, _databaseName);
    }

    #region Start
    public void Start(CancellationToken stoppingToken)
    {
      _stoppingToken = stoppingToken;

      var consumer = new AsyncEventingBasicConsumer(_channel);
      consumer.Received += ConsumerReceivedHandlerAsync;

      // autoAck is false, so the handler acknowledges each delivery itself in its finally block.
      _channel.BasicConsume(queue: _queueName,
                         autoAck: false,
                         consumer: consumer);
    }

    
    #endregion

    #region ConsumerReceivedHandlerAsync

    private async Task ConsumerReceivedHandlerAsync(object sender, BasicDeliverEventArgs e)
    {
      // If the stopping token is cancelled during the wait, the wait throws before the try blocks,
      // so no release happens for a lock that was never taken and no acknowledgement is sent here.
      await _processingLock.WaitAsync(_stoppingToken);

      const string source = nameof(MessageQueueAgent);
      var logParameters = new Common.Log.ScopeParameters(0)
      {
        { "Exchange", e.Exchange },
        { "DeliveryTag", e.DeliveryTag },
        { "ConsumerTag", e.ConsumerTag }
      };

      using var logScope = Common.Log.Logger.LogScope(source, logParameters, nameof(ConsumerReceivedHandlerAsync));

      try
      {
        //Проверяем, не освободилось ли уже лицензия
        await _rabbitMQInfrastructureService.WaitLoadServerLicenseAsync();

        //Добавляем к свойствам запроса очередь, в которую пишем ответы об ошибках
        e.BasicProperties.ReplyTo = _rpcResponsesQueueName;
        // Declares the reply queue as durable, non-exclusive and not auto-deleted on every message
        // so that it exists before any reply; repeating a declaration with the same arguments has
        // no further effect.
        _channel.QueueDeclare(e.BasicProperties.ReplyTo, true, false, false, null);

        var responser = new RabbitMQResponser(e.BasicProperties, _channel, _queueName);

        try
        {
          var body = e.Body;
          var bodyContent = body.ToArray();
          var jsonMessageString = Encoding.UTF8.GetString(bodyContent);

          responser.OriginalMessage = jsonMessageString;
          Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaInfo, "Получено событие от брокера сообщений", $@"Очередь: ""{e.RoutingKey}""");

          // When synchronization is disallowed, the method returns early, but the finally block
          // still acknowledges, so the message is consumed without being applied.
          var hasPermission = _messages.Dispatch(new IsSyncSSOFromDatabaseQuery(), _stoppingToken);

          if (!hasPermission)
          {
            Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaInfo,
                                     $@"В базе данных ""{_databaseName}"" установлен запрет на синхронизацию с ОСА",
                                     $@"Очередь: ""{e.RoutingKey}""");

            return;
          }

          //Пытаемся десериализовать json-сообщение в MessageBodyDto.
          var deserializedResult = JsonFunctionalSerializer.TryDeserialize<MessageBodyDto>(jsonMessageString);

          //Если десериализовать не удалось - выходим
          if (deserializedResult.IsFailure)
          {
            var commonErrorMessage = "Ошибка при десериализации тела сообщения от брокера сообщений";

            if (responser.CanSendResponse(deserializedResult))
            {
              responser.SendResponseFromResult(deserializedResult, ResponseMessageTypes.DeserializingMessageBodyError);
            }

            Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, commonErrorMessage, deserializedResult.Error);

            return;
          }

          var serverSyncVersion = _messages.Dispatch(new GetCurrentSyncVersionQuery(), _stoppingToken);
          // DateTime.Parse uses the current culture; a string it cannot read throws and is handled
          // by the catch block as a critical error.
          var previewSyncVersion = !string.IsNullOrWhiteSpace(deserializedResult.Value.PreviewSyncVersion)
                                 ? DateTime.Parse(deserializedResult.Value.PreviewSyncVersion)
                                 : (DateTime?)null;

          // Nullable comparison: both versions missing count as equal and pass, while one present
          // and one missing fail. A forced full sync skips this check entirely.
          if ((serverSyncVersion != previewSyncVersion) && deserializedResult.Value.Type != MQEventTypes.ForcedSyncAllDataFromSSO)
          {
            var commonErrorMessage = "Ошибка несовпадения версий синхронизации между сервером приложений и системой ОСА";
            // A missing version is shown as placeholder text instead of a formatted timestamp.
            var error = $@"Версия синхронизации сервера приложений ({serverSyncVersion?.ToString("dd.MM.yyyy HH:mm:ss.fff") ?? "Отсутствует"}) " +
                        $@"не совпадает с предыдущей версией синхронизации с системой ОСА ({previewSyncVersion?.ToString("dd.MM.yyyy HH:mm:ss.fff") ?? "Отсутствует"})";

            Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, commonErrorMessage, error);

            var failureResult = Result.Failure(error);

            if (responser.CanSendResponse(failureResult))
            {
              responser.SendResponseFromResult(failureResult, ResponseMessageTypes.MismatchSyncVersionsError);
            }

            return;
          }

          //Если все хорошо - создаем команду
          var commandResult = CommandManager.CreateCommand(deserializedResult.Value);

          //Если возникли ошибки при формировании команды - выходим
          if (commandResult.IsFailure)
          {
            var commonErrorMessage = "Ошибка при попытке создания команды";

            if (responser.CanSendResponse(commandResult))
            {
              responser.SendResponseFromResult(commandResult, ResponseMessageTypes.ValidationDataError);
            }

            Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, commonErrorMessage, commandResult.Error);

            return;
          }

          //Пытаемся исполнить команду через диспетчер
          var dispatchResult = _messages.Dispatch(commandResult.Value, _stoppingToken);

          //Если ошибка обработки команды - отправляем ответ об ошибке и выходим
          if (dispatchResult.IsFailure)
          {
            // Dispatch failures are sent as a reply but, unlike the earlier branches, are not
            // logged here.
            if (responser.CanSendResponse(dispatchResult))
            {
              responser.SendResponseFromResult(dispatchResult, ResponseMessageTypes.ProcessingDataError);
            }

            return;
          }

          //Если все хорошо - сохраняем версию синхронизации
          var setVersionCommand = new SaveOrUpdateSyncVersionCommand(deserializedResult.Value.CurrentSyncVersion);
          // The new version is stored only after the command succeeds, so a failed message leaves
          // the old version and the next check compares against it. A failed save is logged and
          // reported through the error reply queue.
          var setVersionResult = _messages.Dispatch(setVersionCommand, _stoppingToken);

          if (setVersionResult.IsFailure)
          {
            Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, "Ошибка при сохранении версии синхронизации", setVersionResult.Error);

            if (responser.CanSendResponse(setVersionResult))
            {
              responser.SendResponseFromResult(setVersionResult, ResponseMessageTypes.ProcessingDataError);
            }
          }
        }
        catch (Exception ex)
        {
          // The session and scope are rebuilt before the reply so that the next delivery does not
          // reuse state left by the failed one.
          ResetClientSession();

          var commonErrorMessage = "Критическая ошибка работы фонового сервиса ОСА";
          Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaException, commonErrorMessage, ex.Message);

          var failureResult = Result.Failure(ex.Message);

          if (responser.CanSendResponse(failureResult))
          {
            responser.SendResponseFromResult(failureResult, ResponseMessageTypes.CriticalError);
          }

          // Rethrows after replying; the inner finally still acknowledges the delivery and the
          // outer finally releases the lock.
          throw;
        }
        finally
        {
          Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, "Завершение обработки", "Отправка подтверждения.");

          // The acknowledgement is sent on every path through the inner try, including early
          // returns and exceptions, so no delivery processed here is redelivered by the broker.
          _channel.BasicAck(e.DeliveryTag, false);

          await Task.Yield();

          Common.Log.Logger.LogText(Common.Log.Tags.TraceOsaResult, "Завершение обработки", "Подтверждено успешно.");
        }
      }
      finally
      {
        // Released in an outer finally so that even an exception thrown while acknowledging cannot
        // leave the lock held.
        _processingLock.Release();
      }
    }

    private void ResetClientSession()
    {
      try
      {
        // Closes the auth database session tied to the client session after the failure; errors
        // here are swallowed so that the rebuild in finally always runs.
        var dbSessionProvider = _serviceScope.ServiceProvider.GetService<DbSessionProvider>();
        var session = dbSessionProvider.GetAuthDbSession(_clientSession);

        if (session.IsOpen)
        {
          session.Close();
        }
      }
      catch
      {
        //Ошибка не является критической, тк выполняется если возникла ошибка обработки запроса
      }
      finally
      {
        // The new scope is created and the dispatcher rebuilt before the old scope is disposed,
        // while the provider used to create them is still alive.
        var newScope = _serviceScope.ServiceProvider.CreateScope();
        _messages = new Messages(newScope.ServiceProvider, _clientSession, _databaseName);
        _serviceScope?.Dispose();
        _serviceScope = newScope;
        // The same client session object is kept and reset, so the rebuilt Messages instance
        // shares it with the rest of the agent.
        _clientSession.Reset();
      }
    }
    #endregion

    #region Dispose

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer only marks the agent as disposed; the scope is released only through the
    /// public Dispose.
    /// </summary>
    ~MessageQueueAgent()
    {
      Dispose(false);
    }

    private void Dispose(bool disposing)
    {
      if (_disposed) return;

      if (disposing)
      {
        // Only the current scope is disposed here, because scopes replaced earlier were already
        // disposed in ResetClientSession.
        _serviceScope?.Dispose();
      }

      _disposed = true;
    }
    #endregion

  }
}

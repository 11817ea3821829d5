/*
 * Forwards application-server events to a SignalR notification hub on the report service. The
 * constructor builds the hub URL from ReportServiceOptions, registers the lifecycle handlers, and
 * starts a loop that retries StartAsync every five seconds until it connects. If the host setting
 * is missing, it logs and leaves the connection null, and HandleEvent, IsConnected and
 * DisposeAsync then do nothing or report false. HandleEvent wraps each message in a ScriptInfo
 * envelope and invokes the hub's HandleEvent method. When the connection closes, the Closed
 * handler re-enters the same retry loop.
 */
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.Common.Log;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Unicode;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Service.Events
{
    public class EventHandlerService : IAsyncDisposable
    {
        private readonly Uri _eventHandlerHubUrl;
        private readonly HubConnection _hubConnection;
        /// <summary>
        /// One options instance serializes both the user message and the outer ScriptInfo envelope.
        /// </summary>
        private JsonSerializerOptions _serializerOptions;
        private readonly IDisposable _logScope;
        /// <summary>
        /// Written only under a lock, and holds at most one entry: the latest hub notification.
        /// </summary>
        private List<string> messages = new List<string>();
        private readonly string _serverAddress;

        public EventHandlerService(IOptions<ReportServiceOptions> options, IConfiguration configuration)
        {
            // The app server's own address as configured in Urls; of several, the first.
            _serverAddress = configuration["Urls"]?.Split(';')[0];
            var reportServiceOptions = options.Value;
            // Returning here leaves _hubConnection and _eventHandlerHubUrl null, and later members
            // check for that.
            if (reportServiceOptions == null || string.IsNullOrEmpty(reportServiceOptions.Host))
            {
                Logger.LogException(new OperationCanceledException("Настройки подключения к сервису отчетов не заданы."));
                return;
            }

            var host = new Uri($"{reportServiceOptions.Host}:{reportServiceOptions.Port}");
            _eventHandlerHubUrl = new Uri(host, "notification");

            _hubConnection = new HubConnectionBuilder()
                .WithUrl(_eventHandlerHubUrl)
                .WithAutomaticReconnect()
                .Build();

            // Incoming "NotifyAppServer" calls carry two strings, the sending server and the
            // message text.
            _hubConnection.On<string, string>("NotifyAppServer", OnReceiveMessage());
            _hubConnection.Reconnecting += HubConnection_Reconnecting;
            _hubConnection.Reconnected += HubConnection_Reconnected;
            _hubConnection.Closed += HubConnection_Closed;

            _serializerOptions = new JsonSerializerOptions
            {
                Encoder = JavaScriptEncoder.Create(UnicodeRanges.BasicLatin, UnicodeRanges.Cyrillic),
                WriteIndented = true
            };

            // StartNew waits only until the async retry loop first yields. The inner task is
            // discarded, so connecting can go on after the constructor returns.
            _ = Task.Factory.StartNew(() => ConnectWithRetryAsync(_hubConnection)).Result;
        }

        private Action<string, string> OnReceiveMessage()
        {
            // Each notification replaces the previous one rather than appending to it.
            return (string appServer, string message) =>
            {
                // Access is synchronized and only the latest message is kept.
                lock (this.messages)
                {
                    this.messages.Clear();
                    this.messages.Add(appServer +": " + message);
                }
            };

        }


        /// <summary>
        /// Raised when automatic reconnect begins after a lost connection; this handler only logs.
        /// </summary>
        private Task HubConnection_Reconnecting(Exception exception)
        {
            var logScopeParameters = new ScopeParameters();
            logScopeParameters.Add("Action", "Повторное подключение к хабу обработки серверных событий");
            logScopeParameters.Add("Event Handler", _eventHandlerHubUrl);
            using (Logger.LogScope(nameof(EventHandlerService), logScopeParameters))
            {
                Logger.LogException(exception);
                Logger.LogText(Tags.TraceScope, "Соединение с хабом обработки событий", $"Попытка повторного подключения к {_eventHandlerHubUrl}...");
            }
            return Task.CompletedTask;

        }

        private Task HubConnection_Reconnected(string arg)
        {
            var logScopeParameters = new ScopeParameters();
            logScopeParameters.Add("Action", "Повторное подключение к хабу обработки серверных событий");
            logScopeParameters.Add("Event Handler", _eventHandlerHubUrl);

            using (Logger.LogScope(nameof(EventHandlerService), logScopeParameters))
            {
                Logger.LogText(Tags.TraceScope, "Соединение с хабом обработки событий", $"Повторное подключение к {_eventHandlerHubUrl} установлено.");
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Raised when the connection stops for good, for example once the automatic reconnect
        /// attempts run out. This handler then starts a new retry loop, so it does not complete
        /// until a connection succeeds.
        /// </summary>
        private async Task HubConnection_Closed(Exception exception)
        {
            var logScopeParameters = new ScopeParameters();
            logScopeParameters.Add("Action", "Повторное подключение к хабу обработки серверных событий");
            logScopeParameters.Add("Event Handler", _eventHandlerHubUrl);

            using (Logger.LogScope(nameof(EventHandlerService), logScopeParameters))
            {
                Logger.LogText(Tags.TraceException, "Соединение с хабом обработки событий", "Не удалось установить соединение с хабом обработки серверных событий!");
                Logger.LogException(exception);
                Logger.LogText(Tags.TraceScope, "Соединение с хабом обработки событий", $"Попытка повторного подключения к {_eventHandlerHubUrl}...");
            }
            await ConnectWithRetryAsync(_hubConnection);
        }

        /// <summary>
        /// Returns true once StartAsync succeeds. Failures are logged and retried after five
        /// seconds with no upper limit or cancellation, so the method never returns false.
        /// </summary>
        private async Task<bool> ConnectWithRetryAsync(HubConnection connection)
        {
            var logScopeParameters = new ScopeParameters();
            logScopeParameters.Add("Action", "Подключение к хабу обработки серверных событий");
            logScopeParameters.Add("Event Handler", _eventHandlerHubUrl);

            using (Logger.LogScope(nameof(EventHandlerService), logScopeParameters))
            {
                while (true)
                {
                    try
                    {
                        await connection.StartAsync();
                        Logger.LogText(Tags.Startup, "Соединение с хабом обработки событий", $"Подключение к {_eventHandlerHubUrl} установлено.");
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogText(Tags.TraceException, "Соединение с хабом обработки событий", $"При подключении к {_eventHandlerHubUrl} произошла ошибка.");
                        Logger.LogException(ex);
                        await Task.Delay(5000);
                    }
                }
            }
        }

        public async Task HandleEvent(ClientSession session, object message)
        {
            // The envelope is built outside the try block, so an exception from new
            // Guid(session.Id) reaches the caller. The message is serialized to JSON here and then
            // embedded as a string inside the serialized envelope.
            var scriptInfo = new ScriptInfo { 
                ScriptId = 2,
                Context = new ScriptContext
                {
                    ServerAddress = _serverAddress,
                    Database = session.Database.DatabaseName,
                    Username = null,
                    Password = null,
                    SessionId = new Guid(session.Id),
                    UserData = JsonSerializer.Serialize(message, _serializerOptions)
                }
            };


            try { 
            // When configuration was missing, the event is dropped without any log entry.
            if (_hubConnection != null)
            {
                // If the hub is not connected or the call fails, InvokeAsync throws. The catch
                // below logs the error and does not rethrow it.
                await _hubConnection.InvokeAsync("HandleEvent", JsonSerializer.Serialize(scriptInfo, _serializerOptions));
            }
        }
        catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        public bool IsConnected
        {
            get
            {
                // False when no connection was created, as well as while it is connecting or
                // reconnecting.
                return _hubConnection?.State == HubConnectionState.Connected;
            }
        }

        public async ValueTask DisposeAsync()
        {
            if (_hubConnection != null)
            {
                // Unsubscribing first keeps the Closed event raised during disposal from starting
                // the reconnect loop again.
                _hubConnection.Reconnecting -= HubConnection_Reconnecting;
                _hubConnection.Reconnected -= HubConnection_Reconnected;
                _hubConnection.Closed -= HubConnection_Closed;
                await _hubConnection.DisposeAsync();
            }
            _logScope?.Dispose();
            GC.SuppressFinalize(this);
        }
    }

}

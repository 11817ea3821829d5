/*
 * Holds one broker connection and the agents built on it. When sync is on, Start opens the
 * connection from the settings. Then, for each active sync database, it opens a channel, declares
 * the database's durable queue and starts an agent with its own DI scope. Dispose stops the agents
 * before closing the connection. The two name helpers map a database name to its queue name and
 * back, and WaitLoadServerLicenseAsync holds its caller until the licence check passes.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using RabbitMQ.Client;
using Welletec.Plm.AppServer.Protect;
using Welletec.Plm.AppServer.SSO.Options;

namespace Welletec.Plm.AppServer.SSO.Utils
{
    /// <summary>
    /// The SSO synchronisation through RabbitMQ (MessageQueueSettings): while SyncSSO is active it connects to the
    /// broker and starts one MessageQueueAgent on the sync queue ("DATABASE-CAS-Synchronization") of each active sync
    /// database. Messages are processed only while the server licence is held.
    /// </summary>
    public sealed class RabbitMQInfrastructureService : IDisposable
    {
        private const string SyncQueueSuffix = "-CAS-Synchronization";
        private static readonly TimeSpan LicenseRetryInterval = TimeSpan.FromMinutes(1);

        private readonly MessageQueueSettings _settings;
        private readonly IServiceScopeFactory _scopeFactory;
        private readonly ILogger<RabbitMQInfrastructureService> _logger;
        private readonly List<MessageQueueAgent> _agents = [];
        private IConnection _connection;

        public RabbitMQInfrastructureService(MessageQueueSettings settings, IServiceScopeFactory scopeFactory,
            ILogger<RabbitMQInfrastructureService> logger)
        {
            _settings = settings;
            _scopeFactory = scopeFactory;
            _logger = logger;
        }

        /// <summary>
        /// "PLM" gives "PLM-CAS-Synchronization".
        /// </summary>
        public static string GetSyncQueueName(string databaseName) => databaseName + SyncQueueSuffix;

        /// <summary>
        /// The suffix is matched case-sensitively and removed, so "PLM-CAS-Synchronization" gives
        /// "PLM"; a name without the suffix comes back unchanged.
        /// </summary>
        public string GetSyncDatabaseNameBySyncQueueName(string queueName) =>
            queueName.EndsWith(SyncQueueSuffix, StringComparison.Ordinal) ? queueName[..^SyncQueueSuffix.Length] : queueName;

        /// <summary> Returns once the server licence is held; asks again every minute while it is refused. </summary>
        public async Task WaitLoadServerLicenseAsync()
        {
            // Only InvalidOperationException and TimeoutException are retried; any other exception
            // from the check leaves this method at once.
            while (true)
            {
                try
                {
                    // Task.Run moves the blocking check off the caller's thread.
                    await Task.Run(LicenseManager.CheckServerLicense);
                    return;
                }
                catch (Exception ex) when (ex is InvalidOperationException or TimeoutException)
                {
                    _logger.LogWarning("SSO synchronisation waits for the server licence: {Status}", ex.Message);
                }

                await Task.Delay(LicenseRetryInterval);
            }
        }

        public void Start(CancellationToken stoppingToken)
        {
            // With sync off, no connection or agent is created, and Dispose then has nothing to
            // close.
            if (!_settings.SyncSSO.IsActive)
                return;

            var connection = _settings.Connection;
            var factory = new ConnectionFactory
            {
                HostName = connection.HostName,
                Port = connection.Port,
                VirtualHost = connection.VirtualHost,
                UserName = connection.UserName,
                Password = connection.Password,
                AutomaticRecoveryEnabled = connection.AutomaticRecoveryEnabled,
                DispatchConsumersAsync = connection.DispatchConsumersAsync
            };
            if (connection.TlsEnabled)
            {
                factory.Ssl = new SslOption(connection.TlsServerName, connection.TlsCertPath, true) { CertPassphrase = connection.TlsCertPassphrase };
                // Only remote certificate chain errors are accepted; a name mismatch or a missing
                // certificate still fails the handshake.
                if (connection.AcceptTlsRemoteCertificateChainErrors)
                    factory.Ssl.AcceptablePolicyErrors = System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors;
            }

            _connection = factory.CreateConnection();
            foreach (var database in _settings.SyncSSO.SyncDatabases.Where(x => x.IsActive))
            {
                // All agents share the one connection, but each agent gets its own channel.
                var channel = _connection.CreateModel();
                var queueName = GetSyncQueueName(database.DatabaseName);
                // The queue survives broker restarts and can be shared by several consumers. If
                // the queue already exists with other settings, the broker refuses the
                // declaration.
                channel.QueueDeclare(queueName, durable: true, exclusive: false, autoDelete: false, arguments: null);
                var agent = new MessageQueueAgent(channel, queueName, this, _scopeFactory.CreateScope());
                agent.Start(stoppingToken);
                // The agents are kept only so that Dispose can stop them.
                _agents.Add(agent);
                _logger.LogInformation("SSO synchronisation of {Database} listens on {Queue}", database.DatabaseName, queueName);
            }
        }

        public void Dispose()
        {
            foreach (var agent in _agents)
                agent.Dispose();
            // The connection is null when Start returned early or never ran.
            _connection?.Dispose();
        }
    }
}

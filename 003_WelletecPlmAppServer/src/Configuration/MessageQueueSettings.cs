namespace Welletec.Plm.AppServer.SSO.Options;

/// <summary>
/// Очередь сообщений синхронизации с сервисом единого входа (секция <c>MessageQueueSettings</c>).
/// </summary>
public sealed class MessageQueueSettings
{
    /// <summary>
    /// Имя секции в конфигурации приложения.
    /// </summary>
    public const string SECTION_NAME = "MessageQueueSettings";

    public SyncSSOOptions SyncSSO { get; set; } = new();

    public ConnectionOptions Connection { get; set; } = new();

    /// <summary>
    /// Синхронизация пользователей с сервисом единого входа.
    /// </summary>
    public sealed class SyncSSOOptions
    {
        public bool IsActive { get; set; }

        public int NumberOfDatabaseRetries { get; set; }

        public int MessagesLifeTimeDays { get; set; }

        public List<SyncDatabaseOptions> SyncDatabases { get; set; } = [];
    }

    /// <summary>
    /// База, для которой включается синхронизация.
    /// </summary>
    public sealed class SyncDatabaseOptions
    {
        public string DatabaseName { get; set; }

        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Подключение к брокеру сообщений.
    /// </summary>
    public sealed class ConnectionOptions
    {
        public string HostName { get; set; }

        public int Port { get; set; }

        public string VirtualHost { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool AutomaticRecoveryEnabled { get; set; }

        public bool DispatchConsumersAsync { get; set; }

        public int WebInterfacePort { get; set; }

        public bool TlsEnabled { get; set; }

        public string TlsCertPath { get; set; }

        public string TlsCertPassphrase { get; set; }

        public string TlsServerName { get; set; }

        public bool AcceptTlsRemoteCertificateChainErrors { get; set; }
    }
}

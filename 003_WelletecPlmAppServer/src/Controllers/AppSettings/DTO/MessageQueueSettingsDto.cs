/*
 * Groups two sections. SyncSSO switches a synchronization on and lists the databases it covers.
 * Connection holds the broker host, ports, credentials and TLS options. Every bool and int here
 * reads as false or 0 when its key is absent, and every string reads as null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class MessageQueueSettingsDto
{
    [JsonPropertyName("SyncSSO")]
    public SyncSSOOptionsDto SyncSSOOptions { get; set; }

    [JsonPropertyName("Connection")]
    public ConnectionOptionsDto ConnectionOptions { get; set; }

    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Используется при десериализации экземпляра класса MessageQueueSettingsDto")]
    public sealed class SyncSSOOptionsDto
    {
        /// <summary>
        /// Top-level switch; each SyncDatabases entry also has its own IsActive, and the two are
        /// stored independently.
        /// </summary>
        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Plain counts with no range check; a negative value deserializes as given.
        /// </summary>
        [JsonPropertyName("NumberOfDatabaseRetries")]
        public int NumberOfDatabaseRetries { get; set; }

        [JsonPropertyName("MessagesLifeTimeDays")]
        public int MessagesLifeTimeDays { get; set; }

        /// <summary>
        /// Empty list when the key is absent.
        /// </summary>
        [JsonPropertyName("SyncDatabases")]
        public List<SyncDatabaseOptionsDto> SyncDatabases { get; set; } = [];

        public sealed class SyncDatabaseOptionsDto
        {
            /// <summary>
            /// The file key is DatabaseName, while the property is Name.
            /// </summary>
            [JsonPropertyName("DatabaseName")]
            public string Name { get; set; }

            [JsonPropertyName("IsActive")]
            public bool IsActive { get; set; }
        }
    }

    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Используется при десериализации экземпляра класса MessageQueueSettingsDto")]
    public sealed class ConnectionOptionsDto
    {
        [JsonPropertyName("AutomaticRecoveryEnabled")]
        public bool AutomaticRecoveryEnabled { get; set; }

        [JsonPropertyName("DispatchConsumersAsync")]
        public bool DispatchConsumersAsync { get; set; }

        [JsonPropertyName("UserName")]
        public string UserName { get; set; }

        [JsonPropertyName("Password")]
        public string Password { get; set; }

        /// <summary>
        /// Two separate ports, Port and WebInterfacePort, both ints with no range check, so 70000
        /// is accepted.
        /// </summary>
        [JsonPropertyName("Port")]
        public int Port { get; set; }

        [JsonPropertyName("WebInterfacePort")]
        public int WebInterfacePort { get; set; }

        [JsonPropertyName("VirtualHost")]
        public string VirtualHost { get; set; }

        [JsonPropertyName("HostName")]
        public string HostName { get; set; }

        /// <summary>
        /// The TLS fields are independent: TlsCertPath and TlsCertPassphrase are kept even when
        /// TlsEnabled is false.
        /// </summary>
        [JsonPropertyName("TlsEnabled")]
        public bool TlsEnabled { get; set; }

        [JsonPropertyName("TlsCertPath")]
        public string TlsCertPath { get; set; }

        [JsonPropertyName("AcceptTlsRemoteCertificateChainErrors")]
        public bool AcceptTlsRemoteCertificateChainErrors { get; set; }

        [JsonPropertyName("TlsCertPassphrase")]
        public string TlsCertPassphrase { get; set; }

        [JsonPropertyName("TlsServerName")]
        public string TlsServerName { get; set; }
    }
}

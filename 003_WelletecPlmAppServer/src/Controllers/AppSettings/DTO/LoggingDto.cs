/*
 * Models a Logging LogLevel section whose levels are free strings, so any text passes
 * deserialization.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class LoggingDto
{
    [JsonPropertyName("LogLevel")]
    public LogLevel LoggingLevel { get; set; }

    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Используется при десериализации экземпляра класса LoggingDto")]
    public sealed class LogLevel
    {
        [JsonPropertyName("Default")]
        public string Default { get; set; }

        /// <summary>
        /// The keys contain dots, which C# identifiers cannot, so JsonPropertyName carries the real
        /// category name and the property uses underscores.
        /// </summary>
        [JsonPropertyName("Microsoft.Hosting.Lifetime")]
        public string Microsoft_Hosting_Lifetime { get; set; }

        [JsonPropertyName("Microsoft")]
        public string Microsoft { get; set; }

        [JsonPropertyName("System.Net.Http.HttpClient")]
        public string System_Net_Http_HttpClient { get; set; }
    }
}

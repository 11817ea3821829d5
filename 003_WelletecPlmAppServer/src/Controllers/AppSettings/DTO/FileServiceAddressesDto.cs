/*
 * Maps each named file service to a list of alternative service names taken from the AltServices
 * key.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class FileServiceAddressesDto
{
    /// <summary>
    /// Empty when the key is absent.
    /// </summary>
    [JsonPropertyName("FileServicesConfigurationList")]
    public List<FileServiceAddressConfigurationDto> Configurations { get; set; } = [];

    [SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Используется при десериализации экземпляра класса FileServiceAddressesDto")]
    public sealed class FileServiceAddressConfigurationDto
    {
        [JsonPropertyName("ServiceName")]
        public string ServiceName { get; set; }

        /// <summary>
        /// Defaults to empty, so an entry without AltServices has no alternatives rather than a
        /// null list.
        /// </summary>
        [JsonPropertyName("AltServices")]
        public List<string> AlternativeServiceNames { get; set; } = [];
    }
}

/*
 * List of per-database connection entries read from PolynomConfigurationList; an absent key leaves
 * an empty list.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.Controllers.AppSettings.DTO;

public sealed class CustomPolynomServerOptionsDto
{
    [JsonPropertyName("PolynomConfigurationList")]
    public List<PolynomConfigurationDto> Configurations { get; set; } = [];

    /// <summary>
    /// One entry: a database name, a connection string, a Windows-authorization flag that is false
    /// when absent, and a username and password, each stored with no check between them.
    /// </summary>
    public sealed class PolynomConfigurationDto
    {
        [JsonPropertyName("LoodsmanDatabaseName")]
        public string LoodsmanDatabaseName { get; set; }

        [JsonPropertyName("PolynomConnectionString")]
        public string PolynomConnectionString { get; set; }

        [JsonPropertyName("UseWindowsAuthorization")]
        public bool UseWindowsAuthorization { get; set; }

        [JsonPropertyName("PolynomUsername")]
        public string PolynomUsername { get; set; }

        [JsonPropertyName("PolynomPassword")]
        public string PolynomPassword { get; set; }
    }
}

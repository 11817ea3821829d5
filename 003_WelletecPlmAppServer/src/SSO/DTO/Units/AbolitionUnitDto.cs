/*
 * Request to abolish a unit, identified only by its SSO id, which must be present and parse as a
 * Guid.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Units
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто упразднения подразделения
    /// </summary>
    public sealed class AbolitionUnitDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }
    }
}

/*
 * Request to abolish a role, identified only by its SSO id, which must be present and parse as a
 * Guid.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Roles
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто для упразднения роли
    /// </summary>
    public sealed class AbolitionRoleDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }
    }
}

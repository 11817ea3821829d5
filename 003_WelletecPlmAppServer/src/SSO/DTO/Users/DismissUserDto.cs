/*
 * Request to dismiss a user, identified only by its SSO id, which must be present and parse as a
 * Guid.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто увольнения пользователя из системы
    /// </summary>
    public sealed class DismissUserDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }
    }
}

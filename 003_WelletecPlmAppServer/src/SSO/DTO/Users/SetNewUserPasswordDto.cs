/*
 * Sets a new password for the user named by its SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто назначения нового пароля пользователя
    /// </summary>
    public sealed class SetNewUserPasswordDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// NotEmpty rejects null, "" and blank text, unlike the optional password on registration;
        /// the value must also pass Base64String.
        /// </summary>
        [NotEmpty]
        [Base64String]
        [JsonPropertyName("password")]
        public string NewPasswordHash { get; set; }
    }
}

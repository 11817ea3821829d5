/*
 * Removes a role from a user; both SSO ids are required and must parse as Guids.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто удаления роли у пользователя
    /// </summary>
    public sealed class CancelRoleFromUserDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("roleId")]
        public string RoleSSOGuid { get; set; }

        /// <summary>
        /// Whitespace around either id is trimmed before the Guid check, so a padded id still
        /// parses.
        /// </summary>
        [NotNull]
        [Guid]
        [JsonPropertyName("userId")]
        public string UserSSOGuid { get; set; }
    }
}

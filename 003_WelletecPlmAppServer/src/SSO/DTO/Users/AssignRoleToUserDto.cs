/*
 * Links a role to a user; both SSO ids are required and must parse as Guids.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто назначения роли пользователю
    /// </summary>
    public sealed class AssignRoleToUserDto
    {
        /// <summary>
        /// A missing roleId yields only the NotNull error, since the Guid check lets null pass.
        /// </summary>
        [NotNull]
        [Guid]
        [JsonPropertyName("roleId")]
        public string RoleSSOGuid { get; set; }

        [NotNull]
        [Guid]
        [JsonPropertyName("userId")]
        public string UserSSOGuid { get; set; }
    }
}

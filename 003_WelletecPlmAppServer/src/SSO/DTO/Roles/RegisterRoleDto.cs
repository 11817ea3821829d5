/*
 * Request to create a role with an SSO id, a name and an optional description.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Roles
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Roles;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто создания новой роли
    /// </summary>
    public sealed class RegisterRoleDto
    {
        /// <summary>
        /// Required, and the string must parse as a Guid; "abc" fails only the Guid check.
        /// </summary>
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        [NotNull]
        [RoleName]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// At most 255 characters after trimming; null is accepted.
        /// </summary>
        [MaxLength(255)]
        [JsonPropertyName("description")]
        public string Description { get; set; }
    }
}

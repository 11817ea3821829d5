/*
 * Carries extra attribute values for the role named by its SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Roles
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто для роли
    /// </summary>
    public sealed class UpdateRoleAdditionalDataDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// Only null is rejected: an empty list passes, and each element's own rules run only if
        /// the element is validated separately.
        /// </summary>
        [NotNull]
        [JsonPropertyName("attributes")]
        public List<EntityAttributeValueDto> Attributes { get; set; }
    }
}

/*
 * Carries extra attribute values for the user named by its SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто изменения дополнительных атрибутов пользователя
    /// </summary>
    public sealed class UpdateUserAdditionalDataDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// Only null is rejected; an empty list passes and elements are not checked by validating
        /// this object.
        /// </summary>
        [NotNull]
        [JsonPropertyName("attributes")]
        public List<EntityAttributeValueDto> Attributes { get; set; }
    }
}

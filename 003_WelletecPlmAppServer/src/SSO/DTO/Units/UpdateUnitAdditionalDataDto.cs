/*
 * Carries extra attribute values for the unit named by its SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Units
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто изменения дополнительных атрибутов подразделения
    /// </summary>
    public sealed class UpdateUnitAdditionalDataDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// Only null is rejected: an empty list passes, and the NotEmpty rule on each element's
        /// Name is not applied by validating this object.
        /// </summary>
        [NotNull]
        [JsonPropertyName("attributes")]
        public List<EntityAttributeValueDto> Attributes { get; set; }
    }
}

/*
 * Carries a unit's current id, a new id and name, and a new parent id; the ids are typed Guid
 * fields without validation attributes.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Units
{
    using System;
    using System.Text.Json.Serialization;

    public sealed class ChangeParentUnitFromUnitDto
    {
        /// <summary>
        /// A missing key leaves Guid.Empty, while a malformed value fails deserialization with a
        /// JsonException.
        /// </summary>
        [JsonPropertyName("id")]
        public Guid CurrentUnitSSOGuid { get; set; }

        [JsonPropertyName("newId")]
        public Guid NewUnitSSOGuid { get; set; }

        [JsonPropertyName("newName")]
        public string NewUnitName { get; set; }

        [JsonPropertyName("newParentId")]
        public Guid ParentUnitSSOGuid { get; set; }
    }
}

/*
 * One name/value pair from the "attributes" lists of the additional-data update messages.
 */
namespace Welletec.Plm.AppServer.SSO.DTO
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто значения атрибута сущности
    /// </summary>
    public sealed class EntityAttributeValueDto
    {
        /// <summary>
        /// Name must be non-blank; Value has no rule and may be null.
        /// </summary>
        [NotEmpty]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}

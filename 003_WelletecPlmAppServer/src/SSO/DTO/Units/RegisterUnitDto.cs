/*
 * Request to create a unit: required SSO id and name, an optional parent id, and optional
 * description, code, phone and web page.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Units
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Units;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто создания нового подразделения
    /// </summary>
    public sealed class RegisterUnitDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        [NotNull]
        [UnitName]
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Optional: a missing or null parentId passes, but an empty string left after trimming
        /// fails Guid.TryParse and is rejected.
        /// </summary>
        [Guid]
        [JsonPropertyName("parentId")]
        public string ParentUnitSSOGuid { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Each of code, phone and webPage may hold at most 255 characters after trimming;
        /// description has no limit.
        /// </summary>
        [MaxLength(255)]
        [JsonPropertyName("code")]
        public string Code { get; set; }

        [MaxLength(255)]
        [JsonPropertyName("phone")]
        public string Phone { get; set; }

        [MaxLength(255)]
        [JsonPropertyName("webPage")]
        public string WebPage { get; set; }
    }
}

/*
 * Updates the photo of the user named by its required SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто редактирования фотографии учетной записи
    /// </summary>
    public sealed class UpdateUserPhotoDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// No NotNull here, so only a present value must meet the Base64String rule.
        /// </summary>
        [Base64String]
        [JsonPropertyName("photo")]
        public string Photo { get; set; }
    }
}

/*
 * Edits a user account's general data with the same fields and rules as user registration, keyed
 * by the required SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Users;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System;
    using System.Text.Json.Serialization;


    /// <summary>
    /// Дто редактирования общих данных учетной записи
    /// </summary>
    public sealed class UpdateUserDataDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        [NotNull]
        [UserLogin]
        [JsonPropertyName("login")]
        public string Login { get; set; }

        /// <summary>
        /// Optional: a null password passes; only a present value is checked by Base64String.
        /// </summary>
        [Base64String]
        [JsonPropertyName("password")]
        public string PasswordHash { get; set; }

        [JsonPropertyName("firstName")]
        public string FirstName { get; set; }

        [JsonPropertyName("lastName")]
        public string LastName { get; set; }

        [JsonPropertyName("middleName")]
        public string MiddleName { get; set; }

        [UserStatuses]
        [JsonPropertyName("status")]
        public UserStatuses Status { get; set; }

        /// <summary>
        /// Bound to isExternal; a missing key leaves false.
        /// </summary>
        [JsonPropertyName("isExternal")]
        public bool IsOsUser { get; set; }

        /// <summary>
        /// Description is capped at 512 characters after trimming, so 513 characters fail with the
        /// string-length message.
        /// </summary>
        [MaxLength(512)]
        [JsonPropertyName("description")]
        public string Description { get; set; }

        [MaxLength(255)]
        [JsonPropertyName("email")]
        public string Email { get; set; }

        [MaxLength(255)]
        [JsonPropertyName("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// Optional photo: null passes, and a present value must pass Base64String.
        /// </summary>
        [Base64String]
        [JsonPropertyName("photo")]
        public string Photo { get; set; }
    }
}

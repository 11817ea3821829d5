/*
 * Request to create a user account: required SSO id and login, optional password and photo under
 * the Base64String rule, name parts, status, an external flag and length-limited contact fields.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Users;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System;
    using System.Text.Json.Serialization;


    /// <summary>
    /// Дто создания новой учетной записи
    /// </summary>
    public sealed class RegisterUserDto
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
        /// Optional: there is no NotNull here, so a missing password passes and only a present
        /// value meets the Base64String rule.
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
        /// Bound to the JSON key isExternal; a missing key leaves false.
        /// </summary>
        [JsonPropertyName("isExternal")]
        public bool IsOsUser { get; set; }

        /// <summary>
        /// Description allows 512 characters, twice the 255 of email and phone, counted after
        /// trimming.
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

        [Base64String]
        [JsonPropertyName("photo")]
        public string Photo { get; set; }
    }
}

/*
 * Changes the status of the user named by its required SSO id.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.DomainModel.Users;
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using Welletec.Plm.AppServer.WebApi.Enums;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто редактирования статуса пользователя
    /// </summary>
    public sealed class UpdateUserStatusDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("id")]
        public string SSOGuid { get; set; }

        /// <summary>
        /// An omitted status key leaves the enum's default value, which is then checked by the
        /// UserStatuses attribute.
        /// </summary>
        [UserStatuses]
        [JsonPropertyName("status")]
        public UserStatuses Status { get; set; }
    }
}

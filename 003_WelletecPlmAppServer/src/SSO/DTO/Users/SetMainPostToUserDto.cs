/*
 * Sets a user's main post; both the post id and the user id are required and must parse as Guids.
 */
namespace Welletec.Plm.AppServer.SSO.DTO.Users
{
    using Welletec.Plm.AppServer.SSO.JsonValidation;
    using System;
    using System.Text.Json.Serialization;

    /// <summary>
    /// Дто назначения основной должности для пользователя
    /// </summary>
    public sealed class SetMainPostToUserDto
    {
        [NotNull]
        [Guid]
        [JsonPropertyName("postId")]
        public string PostSSOGuid { get; set; }

        /// <summary>
        /// Null fails NotNull alone; a blank string passes NotNull, is trimmed to "" and then fails
        /// the Guid check.
        /// </summary>
        [NotNull]
        [Guid]
        [JsonPropertyName("userId")]
        public string UserSSOGuid { get; set; }
    }
}

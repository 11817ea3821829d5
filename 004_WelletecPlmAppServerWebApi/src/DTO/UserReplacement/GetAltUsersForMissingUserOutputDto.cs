using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// One alternative user. UserLogin holds the login from the _ALT_USER_NAME column.
/// </summary>
public class GetAltUsersForMissingUserOutputDto
{
    /// <summary>
    /// ID альтернативного пользователя
    /// </summary>
    [Column("_ALT_USER_ID")]
    public int UserId { get; set; }

    /// <summary>
    /// Логин альтернативного пользователя
    /// </summary>
    [Column("_ALT_USER_NAME")]
    public string UserLogin { get; set; }
}

/*
 * Maps one alternate-user row to that user's id and login, read from the _ALT_USER_ID and
 * _ALT_USER_NAME columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

public class GetAltUsersForMissingUserOutputDto
{
    [Column("_ALT_USER_ID")]
    public int UserId { get; set; }
    
    [Column("_ALT_USER_NAME")]
    public string UserLogin { get; set; }
}

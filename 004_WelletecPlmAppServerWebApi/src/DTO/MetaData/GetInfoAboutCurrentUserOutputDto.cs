/*
 * Maps one row describing the current user onto properties through Column attributes, giving the
 * profile both as a name (_PROFILE) and as an id (_ID_PROFILE).
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

/// <summary>
/// Текущий пользователь (GetInfoAboutCurrentUser; те же столбцы, что у GetUserInfo).
/// </summary>
public class GetInfoAboutCurrentUserOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }

    [Column("_FULLNAME")]
    public string FullName { get; set; }

    [Column("_PROFILE")]
    public string Profile { get; set; }

    [Column("_ID_PROFILE")]
    public int ProfileId { get; set; }

    [Column("_USERDIR")]
    public string UserDir { get; set; }

    [Column("_FILEDIR")]
    public string FileDir { get; set; }
}

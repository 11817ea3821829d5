/*
 * Output row describing one user. It holds ids, names and contact fields, directories, profile and
 * main position, status and flags, identifiers and the last login time. A file-scoped namespace is
 * used, so the class sits at the top level.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetUserListOutputDto
{
    /// <summary>
    /// Id and IdActor are two separate ints for the same user.
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; } 
    [Column("_IDACTOR")]
    public int IdActor { get; set; }
    [Column("_NAME")]
    public string Name { get; set; }
    [Column("_FULLNAME")]    
    public string FullName { get; set; }
    [Column("_MAIL")]
    public string Mail { get; set; }
    /// <summary>
    /// WorkDir, FileDir and UserDir are three distinct directory strings, and Path is a further
    /// string.
    /// </summary>
    [Column("_WORKDIR")]
    public string WorkDir { get; set; }
    [Column("_FILEDIR")]
    public string FileDir { get; set; }
    /// <summary>
    /// Both the profile id and the profile's name are carried, so no separate lookup is needed to
    /// show it.
    /// </summary>
    [Column("_PROFILE_ID")]
    public int ProfileId { get; set; }
    [Column("_PROFILE")]
    public string Profile { get; set; }
    /// <summary>
    /// WinUser, IsAdmin, IsMissingUser and HasPassword are ints rather than bools.
    /// </summary>
    [Column("_WINUSER")]
    public int WinUser { get; set; }
    [Column("_PHONE")]
    public string Phone { get; set; }
    [Column("_SKYPE")]
    public string Skype { get; set; }
    [Column("_IM")]
    public string Im { get; set; }
    [Column("_WEBPAGE")]
    public string WebPage { get; set; }
    [Column("_NOTE")]
    public string Note { get; set; }
    [Column("_STATUS")]
    public int Status { get; set; }
    [Column("_MAINPOSITION_ID")]
    public int MainPositionId { get; set; }
    [Column("_PATH")]
    public string Path { get; set; }
    [Column("_IS_ADMIN")]
    public int IsAdmin { get; set; }
    [Column("_IS_MISSING_USER")]
    public int IsMissingUser { get; set; }
    [Column("_HAS_PASSWORD")]
    public int HasPassword { get; set; }
    /// <summary>
    /// Guid and SsoGuid are held as strings, not as System.Guid.
    /// </summary>
    [Column("_GUID")]
    public string Guid { get; set; }
    [Column("_SSO_GUID")]
    public string SsoGuid { get; set; }
    /// <summary>
    /// LastLoginDate is a DateTime, not DateTime?, and is tagged Column rather than ColumnNullable.
    /// </summary>
    [Column("_LAST_LOGIN_DATE")]
    public DateTime LastLoginDate { get; set; }
    [Column("_USERDIR")]
    public string UserDir { get; set; }
}

/*
 * Declares five internal classes of public get/set properties tagged Column or ColumnNullable,
 * with no behavior. Several flag-like values are int rather than bool, so any integer fits in
 * them, not just 0 and 1. Only some properties are declared nullable: int? for _MAINPOSITION_ID,
 * while _LAST_LOGIN_DATE is a plain DateTime. Unassigned properties keep their type defaults.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer;

class DtoMD_GetInfoAboutUserSet_3
{
    [Column] public string _USERSET { get; set; }
    [Column] public int _ID_FINDPATTERN { get; set; }
    [Column] public string _NAME { get; set; }
    [Column] public string _TYPEPATTERN { get; set; }
    [Column] public string _STATEPATTERN { get; set; }
    [Column] public string _PRODUCTPATTERN { get; set; }
    [Column] public string _VERSIONPATTERN { get; set; }
    [Column] public string _ATTRPATTERN { get; set; }
    [Column] public string _PROJECTPATTERN { get; set; }
    /// <summary>
    /// _ACTIVE is an int, so it is not limited to two values; it starts at 0 when unassigned.
    /// </summary>
    [Column] public int _ACTIVE { get; set; }
}

class DtoMD_GetUserList
{
    [Column] public int _ID { get; set; }
    [Column] public int _IDACTOR { get; set; }
    [Column] public string _NAME { get; set; }
    /// <summary>
    /// _FULLNAME and _MAIL carry ColumnNullable, but the other string properties in this class
    /// carry plain Column, even though every string property can hold null.
    /// </summary>
    [ColumnNullable] public string _FULLNAME { get; set; }
    [ColumnNullable] public string _MAIL { get; set; }
    [Column] public string _WORKDIR { get; set; }
    [Column] public string _FILEDIR { get; set; }
    [Column] public int _PROFILE_ID { get; set; }
    [Column] public string _PROFILE { get; set; }
    [Column] public int _WINUSER { get; set; }
    [Column] public string _PHONE { get; set; }
    [Column] public string _SKYPE { get; set; }
    [Column] public string _IM { get; set; }
    [Column] public string _WEBPAGE { get; set; }
    [Column] public string _NOTE { get; set; }
    [Column] public int _STATUS { get; set; }
    /// <summary>
    /// int? lets _MAINPOSITION_ID be null, which is distinct from 0. It is the only nullable value
    /// type in this class.
    /// </summary>
    [ColumnNullable] public int? _MAINPOSITION_ID { get; set; }
    [Column] public string _PATH { get; set; }
    [Column] public int _IS_ADMIN { get; set; }
    [Column] public int _IS_MISSING_USER { get; set; }
    [Column] public int _HAS_PASSWORD { get; set; }
    [Column] public string _GUID { get; set; }
    [Column] public string _USERDIR { get; set; }
    /// <summary>
    /// A plain DateTime that cannot be null: if unassigned it stays at DateTime.MinValue,
    /// 0001-01-01 00:00:00.
    /// </summary>
    [Column] public DateTime _LAST_LOGIN_DATE { get; set; }
    [Column] public string _SSO_GUID { get; set; }
}

class DtoMD_GetUserAndGroupList
{
    [Column] public int _ID_USER { get; set; }
    [Column] public string _USERNAME { get; set; }
    /// <summary>
    /// Same split as in GetUserList: the full names and _MAIL carry ColumnNullable, while the ids,
    /// the short names and _IS_ADMIN carry Column.
    /// </summary>
    [ColumnNullable] public string _FULLUSERNAME { get; set; }
    [ColumnNullable] public string _MAIL { get; set; }
    [Column] public int _ID_GROUP { get; set; }
    [Column] public string _GROUPNAME { get; set; }
    [ColumnNullable] public string _FULLGROUPNAME { get; set; }
    [Column] public int _IS_ADMIN { get; set; }
}

class DtoMD_GetInfoAboutCurrentUser
{
    [Column] public int _ID { get; set; }
    [Column] public string _USERDIR { get; set; }
    [Column] public string _FILEDIR { get; set; }
    [Column] public string _MAIL { get; set; }
    [Column] public string _NAME { get; set; }
    /// <summary>
    /// _OS_USER is a real bool, unlike the int flags in GetUserList.
    /// </summary>
    [Column] public bool _OS_USER { get; set; }
}

/// <summary>
/// Shares _ID, _USERDIR, _FILEDIR, _MAIL and _NAME with GetInfoAboutCurrentUser. It has _FULLNAME
/// and _GUID instead of _OS_USER, and here _MAIL and _FULLNAME carry plain Column.
/// </summary>
class DtoMD_GetInfoAboutUser
{
    [Column] public int _ID { get; set; }
    [Column] public string _USERDIR { get; set; }
    [Column] public string _FILEDIR { get; set; }
    [Column] public string _MAIL { get; set; }
    [Column] public string _NAME { get; set; }
    [Column] public string _FULLNAME { get; set; }
    [Column] public string _GUID { get; set; }
}

using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO;

/// <summary>
/// Пользователь для возврата в методах, где контекст должности
/// </summary>
public sealed class UserDaoFromPost
{
    /// <summary>
    /// Идентификатор должности
    /// </summary>
    [Column("_PARENT")]
    public int PostId { get; set; }

    /// <summary>
    /// Идентификатор пользователя
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Логин
    /// </summary>
    [Column("_NAME")]
    public string Login { get; set; }

    /// <summary>
    /// Должен быть равен значению объекта "Пользователь"
    /// </summary>
    [Column("_TYPE")]
    public int Type { get; set; }

    /// <summary>
    /// полное имя 
    /// </summary>
    [Column("_FULLNAME")]
    public string FullName { get; set; }

    /// <summary>
    /// Uses the plain mapping while the fields below use the nullable one, so a null mail is
    /// handled differently.
    /// </summary>
    [Column("_MAIL")]
    public string UserEmail { get; set; }

    /// <summary>
    /// Nullable, so a missing status stays null instead of becoming zero.
    /// </summary>
    [ColumnNullable("_STATUS")]
    public int? UserStatus { get; set; }

    [ColumnNullable("_PHONE")]
    public string Phone { get; set; }

    [ColumnNullable("_WEBPAGE")]
    public string WebPage { get; set; }

    [ColumnNullable("_DESCRIPTION")]
    public string Description { get; set; }

    /// <summary>
    /// Равно единице, только при получении в контексте должности.
    /// Это признак, ссылающийся на то, что должность и объект в дальнейшем описании одно и тоже.
    /// </summary>
    [Column("_IS_REPL_POSITION")]
    public int UserPostIsDeputyPost { get; set; }

    /// <summary>
    /// Null for users with no SSO link.
    /// </summary>
    [ColumnNullable("_SSO_GUID")]
    public Guid? SSOGuid { get; set; }
}

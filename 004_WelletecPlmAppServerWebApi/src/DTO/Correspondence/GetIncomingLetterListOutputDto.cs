/*
 * Receives one incoming-letter row. It pairs letter data and _AUTHOR_* author columns with a
 * separate set of recipient role and user columns, and adds route, creator, auditor and attachment
 * flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetIncomingLetterListOutputDto
{
    [Column("_ID_LETTER")]
    public int LetterId { get; set; }

    [ColumnNullable("_ID_PARENT")]
    public int? ParentId { get; set; }

    [ColumnNullable("_DATE_SEND")]
    public DateTime? DateTimeSend { get; set; }

    [ColumnNullable("_DATE_READ")]
    public DateTime? DateTimeRead { get; set; }

    /// <summary>
    /// Only the actor-letter deletion flag is read here; the archived DTO also reads _ISDELETED.
    /// </summary>
    [Column("_IS_ACTORLETTER_DELETED")]
    public bool IsActorLetterDeleted { get; set; }

    [ColumnNullable("_AUTHOR_ROLE_ID")]
    public int? AuthorRoleId { get; set; }

    [Column("_AUTHOR_ROLE")]
    public string AuthorRoleName { get; set; }

    /// <summary>
    /// This is int here, as in the archived and correspondence list DTOs.
    /// </summary>
    [Column("_AUTHOR_ID")]
    public int AuthorId { get; set; }

    [Column("_AUTHOR_USER")]
    public string AuthorLogin { get; set; }

    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullName { get; set; }

    [Column("_MSG_SUBJECT")]
    public string Subject { get; set; }

    [Column("_MSG_BODY")]
    public string Body { get; set; }

    /// <summary>
    /// The recipient side starts here. RoleId, RoleName, UserId, UserLogin and UserFullName read
    /// _ROLE_ID, _ROLENAME, _USER_ID, _USERNAME and _USER_FULLNAME, apart from the author columns
    /// above.
    /// </summary>
    [ColumnNullable("_ROLE_ID")]
    public int? RoleId { get; set; }

    [Column("_ROLENAME")]
    public string RoleName { get; set; }

    [Column("_USER_ID")]
    public int UserId { get; set; }

    [Column("_USERNAME")]
    public string UserLogin { get; set; }

    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }

    [ColumnNullable("_ID_ROUTE")]
    public int? RouteId { get; set; }

    [Column("_CREATOR")]
    public bool IsCreator { get; set; }

    [Column("_AUDITOR")]
    public bool IsAuditor { get; set; }

    [Column("_ATTACHMENTS")]
    public bool HasAttachments { get; set; }
}

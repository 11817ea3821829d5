/*
 * Receives one archived-correspondence row. It combines letter ids, send and read times, deletion
 * flags, author and actor roles, author user data, subject, body, route and several flags. It uses
 * the same Column and ColumnNullable tagging as the other letter DTOs.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetArchivedCorrespondenceOutputDto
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
    /// Two separate deletion flags are read, IsDeleted from _ISDELETED and IsActorLetterDeleted
    /// from _IS_ACTORLETTER_DELETED.
    /// </summary>
    [Column("_ISDELETED")]
    public bool IsDeleted { get; set; }

    [Column("_IS_ACTORLETTER_DELETED")]
    public bool IsActorLetterDeleted { get; set; }

    [ColumnNullable("_AUTHOR_ROLE_ID")]
    public int? AuthorRoleId { get; set; }

    [Column("_AUTHOR_ROLE")]
    public string AuthorRoleName { get; set; }

    /// <summary>
    /// The actor role sits beside the author role; the id may be null while the name is a plain
    /// string.
    /// </summary>
    [ColumnNullable("_ACTOR_ROLE_ID")]
    public int? ActorRoleId { get; set; }

    [Column("_ACTOR_ROLENAME")]
    public string ActorRoleName { get; set; }

    /// <summary>
    /// This is int here, whereas FindLetters, GetLetter, GetLetterByObject and GetLetters declare
    /// AuthorId as int?.
    /// </summary>
    [Column("_AUTHOR_ID")]
    public int AuthorId { get; set; }

    /// <summary>
    /// Reads _AUTHOR_USER, not the _AUTHOR_NAME column that the single-letter DTOs use for
    /// AuthorLogin.
    /// </summary>
    [Column("_AUTHOR_USER")]
    public string AuthorLogin { get; set; }

    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullName { get; set; }

    [Column("_MSG_SUBJECT")]
    public string Subject { get; set; }

    [Column("_MSG_BODY")]
    public string Body { get; set; }

    [ColumnNullable("_ID_ROUTE")]
    public int? RouteId { get; set; }

    [Column("_CREATOR")]
    public bool IsCreator { get; set; }

    [Column("_AUDITOR")]
    public bool IsAuditor { get; set; }

    [Column("_ISDRAFT")]
    public bool IsDraft { get; set; }

    [Column("_ISROOT")]
    public bool IsRoot { get; set; }

    [Column("_ATTACHMENTS")]
    public bool HasAttachments { get; set; }

    [Column("_HAS_MARKS")]
    public bool HasMarks { get; set; }

    [Column("_IS_INCOMING")]
    public bool IsIncoming { get; set; }
}

/*
 * Receives one correspondence list row: letter id, send time, author role and user, subject, body,
 * and creator and auditor flags.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetCorrespondenceListOutputDto
{
    [Column("_ID_LETTER")]
    public int LetterId { get; set; }

    [ColumnNullable("_DATE_SEND")]
    public DateTime? DateTimeSend { get; set; }

    [ColumnNullable("_AUTHOR_ROLE_ID")]
    public int? AuthorRoleId { get; set; }

    [Column("_AUTHOR_ROLE")]
    public string AuthorRoleName { get; set; }

    /// <summary>
    /// This is int rather than int?, matching the archived and incoming DTOs, not the single-letter
    /// ones.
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

    [Column("_CREATOR")]
    public bool IsCreator { get; set; }

    [Column("_AUDITOR")]
    public bool IsAuditor { get; set; }
}

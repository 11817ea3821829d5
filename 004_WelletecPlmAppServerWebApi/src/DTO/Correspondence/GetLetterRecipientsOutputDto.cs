/*
 * Receives one recipient row of a letter: role, user, read flag and time, creator and auditor
 * flags, and recipient type.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetLetterRecipientsOutputDto
{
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

    [Column("_READ")]
    public bool IsRead { get; set; }

    [ColumnNullable("_DATE_READ")]
    public DateTime? DateTimeRead { get; set; }

    [Column("_CREATOR")]
    public bool IsCreator { get; set; }

    [Column("_AUDITOR")]
    public bool IsAuditor { get; set; }

    /// <summary>
    /// The recipient type is read from _TYPE, not from the _RECIPIENT_TYPE column that the other
    /// recipient DTOs use.
    /// </summary>
    [Column("_TYPE")]
    public LetterRecipientTypes LetterRecipientType { get; set; }
}

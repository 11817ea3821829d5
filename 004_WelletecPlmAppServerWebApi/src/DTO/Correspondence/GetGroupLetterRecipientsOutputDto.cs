/*
 * Receives one recipient row for a group of letters. LetterId tells which letter of the group the
 * row belongs to, next to the role, user, read state and recipient type.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetGroupLetterRecipientsOutputDto
{
    [Column("_ID_LETTER")]
    public int LetterId { get; set; }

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

    /// <summary>
    /// Non-nullable, unlike LetterRecipientType in the letter DTOs, and read from _RECIPIENT_TYPE.
    /// </summary>
    [Column("_RECIPIENT_TYPE")]
    public LetterRecipientTypes LetterRecipientType { get; set; }
}

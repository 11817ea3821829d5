/*
 * Receives one recipient row with user id, login, full name, read time and recipient type, and no
 * role columns.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetLetterRecipients2OutputDto
{
    [Column("_USER_ID")]
    public int UserId { get; set; }

    /// <summary>
    /// The login comes from _USER_NAME, not the _USERNAME used by GetLetterRecipientsOutputDto.
    /// </summary>
    [Column("_USER_NAME")]
    public string UserLogin { get; set; }

    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }

    [ColumnNullable("_DATE_READ")]
    public DateTime? DateTimeRead { get; set; }

    [Column("_RECIPIENT_TYPE")]
    public LetterRecipientTypes LetterRecipientType { get; set; }
}

/*
 * Receives one row of letters found for an object, with the same properties and columns as
 * GetLettersOutputDto. The class is sealed, so it cannot be derived from.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public sealed class GetLetterByObjectOutputDto
{
    [Column("_ID_LETTER")]
    public int LetterId { get; set; }

    [ColumnNullable("_ID_PARENT")]
    public int? ParentId { get; set; }

    [ColumnNullable("_ROOT")]
    public int? RootId { get; set; }

    [Column("_ASSOCIATION")]
    public LetterAssociationTypes LetterAssociationType { get; set; }

    [Column("_MSG_SUBJECT")]
    public string Subject { get; set; }

    [Column("_MSG_BODY")]
    public string Body { get; set; }

    [ColumnNullable("_AUTHOR_ID")]
    public int? AuthorId { get; set; }

    [Column("_AUTHOR_NAME")]
    public string AuthorLogin { get; set; }

    [Column("_AUTHOR_FULLNAME")]
    public string AuthorFullName { get; set; }

    [ColumnNullable("_DATE_SEND")]
    public DateTime? DateTimeSend { get; set; }

    [ColumnNullable("_DATE_READ")]
    public DateTime? DateTimeRead { get; set; }

    /// <summary>
    /// Nullable, so a row may come back without a recipient type.
    /// </summary>
    [ColumnNullable("_RECIPIENT_TYPE")]
    public LetterRecipientTypes? LetterRecipientType { get; set; }

    [Column("_ATTACHMENTS")]
    public bool HasAttachments { get; set; }

    [Column("_HAS_MARKS")]
    public bool HasMarks { get; set; }

    /// <summary>
    /// There is no Channel property here, unlike FindLettersOutputDto and GetLetterOutputDto.
    /// </summary>
    [Column("_PRIORITY")]
    public int Priority { get; set; }

    [Column("_NOTIFYABOUTREAD")]
    public bool NotifyAboutRead { get; set; }

    [Column("_FORMAT")]
    public string Format { get; set; }

    [ColumnNullable("_FOLDER")]
    public int? FolderId { get; set; }
}

/*
 * Receives one letter attachment row: id, URL, name, linked object id, entity type, description
 * and an optional icon.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence;

public class GetLetterAttachmentsOutputDto
{
    [Column("_ID_LETTER_ATTACHMENT")]
    public int AttachmentId { get; set; }

    [Column("_URL")]
    public string Url { get; set; }

    [Column("_ATTACHMENT_NAME")]
    public string AttachmentName { get; set; }

    [Column("_ID_OBJECT")]
    public int ObjectId { get; set; }

    [Column("_ATTACHMENT_TYPE")]
    public LetterEntityTypes AttachmentEntityType { get; set; }

    [Column("_DESCRIPTION")]
    public string Description { get; set; }

    /// <summary>
    /// byte[] is a reference type, so a null column can leave Icon null; ColumnNullable marks it
    /// that way.
    /// </summary>
    [ColumnNullable("_ICON")]
    public byte[] Icon { get; set; }
}

/*
 * Holds one attachment entry for an event: the attachment id, URL, name, stereo type, attached
 * object id and a type, each tagged with its Column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryContentMode7OutputDto
{
    [Column("_ID_EVENT")]
    public int IdEvent { get; set; }
    [Column("_ID_TASK_ATTACHMENT")]
    public int IdTaskAttachment { get; set; }
    [Column("_URL")]
    public string Url { get; set; }
    [Column("_ATTACHMENT_NAME")]
    public string AttachmentName { get; set; }
    [Column("_STEREO_TYPE")]
    public int StereoType { get; set; }
    [Column("_ID_ATTACHMENT_OBJECT")]
    public int IdAttachmentObject { get; set; }
    /// <summary>
    /// The _TYPE column name is also used in GetTaskHistoryContentMode1OutputDto.
    /// </summary>
    [Column("_TYPE")]
    public int Type { get; set; }
}

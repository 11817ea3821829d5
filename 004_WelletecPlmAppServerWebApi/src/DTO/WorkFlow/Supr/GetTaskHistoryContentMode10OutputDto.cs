/*
 * Holds one attribute and value pair as two strings under an int event id, each property tagged
 * with a Column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using Welletec.Plm.Common.Mapping;

public class GetTaskHistoryContentMode10OutputDto
{
    [Column("_ID_EVENT")]
    public int IdEvent { get; set; }
    [Column("_ATTRIBUTE")]
    public string Attribute { get; set; }
    [Column("_ATTR_VALUE")]
    public string AttrValue { get; set; }
}

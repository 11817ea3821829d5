/*
 * Holds one attribute value row: the task id and attribute id, with the attribute name and value
 * as strings, each under a Column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

using Welletec.Plm.Common.Mapping;

public class GetTasksAttrValuesOutputDto
{
    [Column("_ID_TASK")]
    public int IdTask { get; set; }
    [Column("_ID_ATTR")]
    public int IdAttr { get; set; }
    [Column("_ATTRNAME")]
    public string AttrName { get; set; }
    [Column("_ATTRVALUE")]
    public string AttrValue { get; set; }
}

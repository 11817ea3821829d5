/*
 * Row holding one attribute value of one workflow stage, with the value kept as a string whatever
 * AttrType says.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Tasks;

public class GetWFTaskAttrValuesOutputDto
{
    [Column("_ID_ATTR")]
    public int Id { get; set; }
    [Column("_ID_STAGE")]
    public int StageId { get; set; }
    [Column("_ATTRNAME")]
    public string Name { get; set; }
    [Column("_ATTRTYPE")]
    public TaskAttributeTypes AttrType { get; set; }
    [Column("_ATTRVALUE")]
    public string Value { get; set; }
}

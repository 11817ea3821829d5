/*
 * Row shape for an attribute of an effectivity type: its id, its name and its AttributeTypes type,
 * each tagged with a result column name.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetEffTypeAttributesOutputDto
{
    [ColumnAttribute("_ATTR_ID")]
    public int AttrId { get; set; }

    [ColumnAttribute("_ATTR_NAME")]
    public string AttrName { get; set; }
    
    [ColumnAttribute("_ATTR_TYPE")]
    public AttributeTypes AttrType { get; set; }
}

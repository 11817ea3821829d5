/*
 * Row shape for an attribute's id, name and AttributeTypes type. It has the same columns as
 * GetEffTypeAttributesOutputDto.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAllEffTypesAttributesOutputDto
{
    [ColumnAttribute("_ATTR_ID")]
    public int AttrId { get; set; }

    [ColumnAttribute("_ATTR_NAME")]
    public string AttrName { get; set; }

    [ColumnAttribute("_ATTR_TYPE")]
    public AttributeTypes AttrType { get; set; }
}

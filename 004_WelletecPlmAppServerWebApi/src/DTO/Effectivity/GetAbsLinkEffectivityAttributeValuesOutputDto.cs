/*
 * Row shape that joins one effectivity (id, type id, type name) with one of its attributes (id,
 * name, AttributeTypes type, value). Each property is matched to a result column by the name given
 * in ColumnAttribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

public class GetAbsLinkEffectivityAttributeValuesOutputDto
{
    [ColumnAttribute("_EFF_ID")]
    public int EffId { get; set; }

    [ColumnAttribute("_EFF_TYPE_ID")]
    public int EffTypeId { get; set; }

    [ColumnAttribute("_EFF_TYPE_NAME")]
    public string EffTypeName { get; set; }

    [ColumnAttribute("_ATTR_ID")]
    public int AttrId { get; set; }

    [ColumnAttribute("_ATTR_NAME")]
    public string AttrName { get; set; }

    [ColumnAttribute("_ATTR_TYPE")]
    public AttributeTypes AttrType { get; set; }

    /// <summary>
    /// The value is a string whatever AttrType says.
    /// </summary>
    [ColumnAttribute("_ATTR_VALUE")]
    public string AttrValue { get; set; }
}

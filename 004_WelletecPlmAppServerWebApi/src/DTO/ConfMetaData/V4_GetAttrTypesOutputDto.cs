/*
 * Row for one attribute of a type, carrying both the type-attribute id from _ID_TYPEATTR and the
 * attribute id, plus name, alias, an integer Inherited flag and a text Rule.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class V4_GetAttrTypesOutputDto
{
    [Column("_ID_TYPEATTR")]
    public int TypeAttributeId { get; set; }
    
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_ALIAS")]
    public string Alias { get; set; }
    
    [Column("_INHERITED")]
    public int Inherited { get; set; }
    
    [Column("_RULE")]
    public string Rule { get; set; }
    
    /// <summary>
    /// Признак обязательности значений атрибута
    /// </summary>
    [Column("_OBLIGATORY")]
    public short Obligatory { get; set; }
    
    /// <summary>
    /// Filled from _ID_TYPE_INHERITED_FROM, so the property name differs from its column.
    /// </summary>
    [Column("_ID_TYPE_INHERITED_FROM")]
    public int ParentTypeId { get; set; }
}

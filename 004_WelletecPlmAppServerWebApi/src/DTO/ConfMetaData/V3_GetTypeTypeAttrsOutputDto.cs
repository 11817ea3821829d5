/*
 * Row for one attribute of a type: id, name, alias, the AttributeTypes kind and the link id from
 * _TYPES_AND_LINK_ATTR_ID; System, OnCreateVersion and OnCreateCopy come back as short integers,
 * not bools.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class V3_GetTypeTypeAttrsOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_ALIAS")]
    public string Alias { get; set; }
    
    [Column("_SYSTEM")]
    public short System { get; set; }
    
    [Column("_TYPE_ATTR")]
    public AttributeTypes AttrType { get; set; }
    
    [Column("_ON_CREATE_VERSION")]
    public short OnCreateVersion { get; set; }
    
    [Column("_ON_CREATE_COPY")]
    public short OnCreateCopy { get; set; }
    
    [Column("_TYPES_AND_LINK_ATTR_ID")]
    public int TypesLinkAttributeId { get; set; }
}

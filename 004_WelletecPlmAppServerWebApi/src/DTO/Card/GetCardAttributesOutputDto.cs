/*
 * Card attribute row; _ATTRTYPE is read into the AttributeTypes enum, and _COMPONENTS is kept as a
 * single unparsed string.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Card;

public class GetCardAttributesOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; }
    
    [Column("_ATTRTYPE")]
    public AttributeTypes AttrType { get; set; }
    
    [Column("_COMPONENTS")]
    public string Components { get; set; }
}

/*
 * Holds one row for a business process attribute: its identifier, name, type and value.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public class GetBProcAttrValuesOutputDto
{
    [Column("_ID_ATTR")]
    public int Id { get; set; }
    
    [Column("_ATTRNAME")]
    public string Name { get; set; } = null!;
    
    [Column("_ATTRTYPE")]
    public BusinessProcessAttributeTypes AttrType { get; set; }
    
    /// <summary>
    /// Value is a nullable string whatever AttrType is, so any typed reading has to go by AttrType.
    /// </summary>
    [Column("_ATTRVALUE")]
    public string? Value { get; set; }
}

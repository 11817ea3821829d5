using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Id is a plain int, so if _ID_ATTR is absent and nothing sets it, Id keeps the default 0.
/// </summary>
public class GetBProcAttrValuesOutputDto
{
    /// <remarks>Передаётся только с PLMCORE 12.3 и выше.</remarks>
    [Column("_ID_ATTR")]
    public int Id { get; set; }
    
    /// <remarks>Бывший параметр _NAME</remarks>
    [Column("_ATTRNAME")]
    public string Name { get; set; }
    
    /// <remarks>Бывший параметр _TYPE</remarks>
    [Column("_ATTRTYPE")]
    public BusinessProcessAttributeTypes AttrType { get; set; }
    
    /// <remarks>Бывший параметр _VALUE</remarks>
    [Column("_ATTRVALUE")]
    public string Value { get; set; }
}

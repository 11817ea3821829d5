using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Представляет атрибут Веб-процесса со всеми его составляющими
/// </summary>
public class GetBProcsAttrValuesOutputDto
{
    /// <summary>
    /// Id атрибута
    /// </summary>
    /// <remarks>Передаётся только с PLMCORE 12.3 и выше.</remarks>
    [Column("_ID_ATTR")]
    public int Id { get; set; }
    
    /// <remarks>Передаётся только с PLMCORE 12.3 и выше.</remarks>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    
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

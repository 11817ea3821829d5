using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Same shape as the single-process attribute row, plus the route the value belongs to.
/// </summary>
public class GetBProcsAttrValuesOutputDto
{
    [Column("_ID_ATTR")]
    public int Id { get; set; }
    
    /// <summary>
    /// Если этот параметр равен -1, то атрибут не задан для маршрута.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    
    [Column("_ATTRNAME")]
    public string Name { get; set; } = null!;
    
    [Column("_ATTRTYPE")]
    public BusinessProcessAttributeTypes AttrType { get; set; }
    
    [Column("_ATTRVALUE")]
    public string? Value { get; set; }
}

using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Входная модель данных для получения значений атрибутов маршрутов.
/// </summary>
/// <remarks>Вызов метода соответствует вызову методов 'BPGetProcessAttr', 'BPGetPTAttrValuePTAsClob' из api.</remarks>
public class GetBProcsAttrValuesInputDto
{
    /// <summary>
    /// Идентификаторы маршрутов.
    /// </summary>
    /// <remarks>
    /// Значение '-1' указывает на то, что необходимо вернуть шаблоны бизнес-процессов, доступные для использования пользователю.
    /// </remarks>
    [Required]
    public int[] RouteIds { get; set; } = null!;
    
    /// <summary>
    /// Идентификаторы атрибутов.
    /// </summary>
    /// <remarks>
    /// Если массив null или пустой, то вернутся значения всех атрибутов для данных маршрутов.
    /// <br/>
    /// Значение '-1' (актуально только вместе со значением '-1' для RouteIds) указывает на то, что необходимо вернуть атрибуты шаблонов бизнес-процессов.
    /// </remarks>
    public int[]? AttributeIds { get; set; }
}

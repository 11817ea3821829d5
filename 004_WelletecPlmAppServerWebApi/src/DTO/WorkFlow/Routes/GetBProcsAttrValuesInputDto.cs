using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// [Required] rejects a null RouteIds. The count and uniqueness limits in its summary carry no
/// attribute in this class.
/// </summary>
public class GetBProcsAttrValuesInputDto
{
    /// <summary>
    /// Массив из неповторяющихся идентификаторов Веб-процессов.
    /// Минимум 1, максимум 500.
    /// </summary>
    [Required]
    public int[] RouteIds { get; set; }
    
    /// <summary>
    /// Список идентификаторов атрибутов.<br />
    /// NULL или пустой список - возвращает все атрибуты, иначе только атрибуты с указанными идентификаторами.
    /// </summary>
    public int[] AttributeIds { get; set; }
}

using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

/// <summary>
/// Request body for changing a route variable's value.
/// </summary>
public sealed class UpdateRouteItemVariable
{
    /// <summary>
    /// Новое значение переменной маршрута
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string NewValue { get; set; }
}

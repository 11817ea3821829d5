using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

/// <summary>
/// Входные данные для создания переменной маршрута.
/// </summary>
/// <remarks>В отличие от <see cref="Routes.CreateRouteVariableInputDto"/> не содержит параметра 'Allow change value from child'.</remarks>
public sealed class CreateRouteItemVariableInputDto
{
    /// <summary>
    /// Имя переменной.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; } = null!;
    
    /// <summary>
    /// Значение переменной.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Value { get; set; } = null!;
}

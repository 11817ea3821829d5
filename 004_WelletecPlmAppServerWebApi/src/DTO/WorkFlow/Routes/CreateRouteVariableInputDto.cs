using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Name and Value must be non-empty strings. AllowChangeValueFromChild is true if the request
/// leaves it out.
/// </summary>
public class CreateRouteVariableInputDto
{
    /// <summary>
    /// Имя переменной
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; }

    /// <summary>
    /// Значение переменной
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Value { get; set; }

    /// <summary>
    /// Флаг возможности изменения переменных подпроцесса
    /// </summary>
    [Required]
    public bool AllowChangeValueFromChild { get; set; } = true;
}

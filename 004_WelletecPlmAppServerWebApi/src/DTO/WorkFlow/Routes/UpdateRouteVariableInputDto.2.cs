using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Входные данные для обновления переменной маршрута.
/// </summary>
/// <remarks>Внутренний метод api, который использует Task-client.</remarks>
public sealed class UpdateRouteVariableInputDto
{
    /// <summary>
    /// Значение переменной.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Value { get; set; } = null!;

    /// <summary>
    /// Параметр, будет ли затронут процесс, из которого запущен данный процесс, внесёнными изменениями.
    /// True: изменения в данном параметре будут отражены в родительском маршруте.
    /// False: изменения в данном параметре будут отражены только в текущем маршруте.
    /// </summary>
    [Required]
    public bool AllowChangeValueFromChild { get; set; } = true;
}

using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Входные данные для создания переменной маршрута.
/// </summary>
/// <remarks>Внутренний метод api, который использует Task-client.</remarks>
public class CreateRouteVariableInputDto
{
    /// <summary>
    /// Имя переменной.
    /// Переменные с префиксом AppServer или AppServer.ServerStartTime недоступны пользователю для редактирования в интерфейсе.
    /// Их разрешено редактировать только администраторам безопасности.
    /// </summary>
    [Required(AllowEmptyStrings = false)]
    public string Name { get; set; } = null!;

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

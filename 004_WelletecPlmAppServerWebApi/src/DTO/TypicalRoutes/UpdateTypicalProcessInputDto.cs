namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Параметры обновления типового процесса
/// </summary>
public sealed class UpdateTypicalProcessInputDto
{
    /// <summary>
    /// Новое имя процесса
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Новое описание процесса
    /// </summary>
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// Нужно ли наследовать права по иерархии
    /// </summary>
    public bool? InheritRights { get; set; }

    /// <summary>
    /// Ид новой группы процесса
    /// </summary>
    public int? TypicalRoutesGroupId { get; set; }

    /// <summary>
    /// Нужно ли автоматически именовать процесс
    /// </summary>
    public bool? AutoNamed { get; set; }

    /// <summary>
    /// Разрешить использовать процесс
    /// </summary>
    public bool? IsEnabled { get; set; }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

/// <summary>
/// Параметры обновления группы типовых процессов
/// </summary>
public sealed class UpdateGroupOfTypicalProcessInputDto
{
    /// <summary>
    /// Новое имя группы
    /// </summary>
    public string NewName { get; set; } = string.Empty;

    /// <summary>
    /// Новое описание группы (не задано — описание не меняется)
    /// </summary>
    public string? NewDescription { get; set; }
}

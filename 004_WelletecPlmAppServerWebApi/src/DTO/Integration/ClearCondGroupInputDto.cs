namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки очистки группы условий варианта использования
/// </summary>
public class ClearCondGroupInputDto
{
    /// <summary>
    /// ID группы условий
    /// </summary>
    public int ConditionGroupId { get; set; }
}

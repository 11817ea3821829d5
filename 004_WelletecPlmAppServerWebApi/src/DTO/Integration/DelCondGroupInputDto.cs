namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления группы условий.
/// </summary>
public class DelCondGroupInputDto
{
    /// <summary>
    /// ID группы условий.
    /// </summary>
    public int Id { get; set; }
}

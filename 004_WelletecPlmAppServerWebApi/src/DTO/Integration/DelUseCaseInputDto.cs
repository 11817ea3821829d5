namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления варианта использования.
/// </summary>
public class DelUseCaseInputDto
{
    /// <summary>
    /// ID варианта использования.
    /// </summary>
    public int Id { get; set; }
}

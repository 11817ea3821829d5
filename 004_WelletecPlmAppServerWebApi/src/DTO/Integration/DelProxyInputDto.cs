namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления прокси.
/// </summary>
public class DelProxyInputDto
{
    /// <summary>
    /// ID прокси.
    /// </summary>
    public int Id { get; set; }
}

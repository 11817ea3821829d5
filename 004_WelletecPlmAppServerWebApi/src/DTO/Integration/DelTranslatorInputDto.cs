namespace Welletec.Plm.AppServer.WebApi.DTO.Integration;

/// <summary>
/// Класс входной модели ручки удаления транслятора
/// </summary>
public class DelTranslatorInputDto
{
    /// <summary>
    /// ID транслятора
    /// </summary>
    public int Id { get; set; }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель удаления единицы измерения на типе/ссылке.
/// </summary>
public class DelLinkMeasurementInputDto
{
    /// <summary>
    /// Родитель.
    /// </summary>
    public string? Parent { get; set; }
    
    /// <summary>
    /// Дочерний.
    /// </summary>
    public string? Child { get; set; }

    /// <summary>
    /// Ссылка.
    /// </summary>
    public string? Link { get; set; }

    /// <summary>
    /// Единица измерения.
    /// </summary>
    public string? Measure { get; set; }
}

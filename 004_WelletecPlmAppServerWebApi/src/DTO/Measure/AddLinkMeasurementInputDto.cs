namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель добавления единицы измерения для типа/ссылки.
/// </summary>
public class AddLinkMeasurementInputDto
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

    /// <summary>
    /// Единица измерения по умолчанию.
    /// </summary>
    public bool Default { get; set; }
}

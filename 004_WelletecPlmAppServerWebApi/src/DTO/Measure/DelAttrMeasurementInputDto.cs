namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель удаления единицы измерения на атрибуте.
/// </summary>
public class DelAttrMeasurementInputDto
{
    /// <summary>
    /// Атрибут.
    /// </summary>
    public string? Attr { get; set; }
    
    /// <summary>
    /// Единица измерения.
    /// </summary>
    public string? Measure { get; set; }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель добавления единицы измерения на тип/атрибут.
/// </summary>
public class AddAttrMeasurementInputDto
{
    /// <summary>
    /// Атрибут.
    /// </summary>
    public string? Attr { get; set; }
    
    /// <summary>
    /// Единица измерения.
    /// </summary>
    public string? Measure { get; set; }
    
    /// <summary>
    /// Единица измерения по умолчанию.
    /// </summary>
    public bool Default { get; set; }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель добавления единицы измерения.
/// </summary>
public class AddMeasureInputDto
{
    /// <summary>
    /// GUID.
    /// </summary>
    public string? Guid {get;set;}
    
    /// <summary>
    /// Наименование единицы измерения.
    /// </summary>
    public string? Display { get; set; }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Входная модель редактирования единицы измерения.
/// </summary>
public class EditMeasureInputDto
{
    /// <summary>
    /// ID.
    /// </summary>
    public int Id { get; set; }
    
    /// <summary>
    /// GUID.
    /// </summary>
    public string? Guid { get; set; }
    
    /// <summary>
    /// Наименование единицы измерения.
    /// </summary>
    public string? Display { get; set; }
}

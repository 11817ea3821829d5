using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения списка единиц измерения.
/// </summary>
public class GetMeasuresOutputDto
{
    /// <summary>
    /// ID.
    /// </summary>
    [Column("_ID")]
    public int Id {get; set; }
    
    /// <summary>
    /// GUID.
    /// </summary>
    [Column("_GUID")]
    public string? Guid {get; set; }
    
    /// <summary>
    /// Наименование.
    /// </summary>
    [Column("_DISPLAY")]
    public string? Display {get; set; }
}

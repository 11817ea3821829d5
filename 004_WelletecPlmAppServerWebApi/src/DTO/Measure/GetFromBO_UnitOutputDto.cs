using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения списка единиц измерения (из БО).
/// </summary>
public class GetFromBO_UnitOutputDto
{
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
    
    /// <summary>
    /// Базовая единица измерения рода физических величин.
    /// </summary>
    [Column("_TAG")]
    public int Tag {get; set; }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения списка родов физических величин (из БО).
/// </summary>
public class GetFromBO_NatureOutputDto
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
    /// Признак базового рода физически величин.
    /// </summary>
    [Column("_TAG")]
    public int Tag {get; set; }
}

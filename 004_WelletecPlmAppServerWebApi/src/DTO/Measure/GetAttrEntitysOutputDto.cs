using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения списка единиц измерения для атрибута.
/// </summary>
public class GetAttrEntitysOutputDto
{
    /// <summary>
    /// ID.
    /// </summary>
    [Column("_ID")]
    public int Id {get; set; }
    
    /// <summary>
    /// GUID.
    /// </summary>
    [Column("_ID_MEASURE")]
    public string? MeasureId {get; set; }
    
    /// <summary>
    /// Наименование.
    /// </summary>
    [Column("_NAME")]
    public string? Name {get; set; }
    
    /// <summary>
    /// Флаг единицы измерения по умолчанию.
    /// </summary>
    [Column("_DEFAULT")]
    public short Default { get; set; }
}

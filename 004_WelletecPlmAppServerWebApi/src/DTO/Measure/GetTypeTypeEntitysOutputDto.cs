using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения таблицы единиц измерения по типу для ссылки.
/// </summary>
public class GetTypeTypeEntitysOutputDto
{
    /// <summary>
    ///КЛЮЧ
    /// </summary>
    [Column("_ID_MEASURE")]
    public string? MeasureId { get; set; }
    
    /// <summary>
    /// ENTITY.
    /// </summary>
    [Column("_NAME")]
    public string? Name { get; set; }
    
    /// <summary>
    /// Признак единицы измеррения по умолчанию.
    /// </summary>
    [Column("_DEFAULT")]
    public short Default { get; set; }
}

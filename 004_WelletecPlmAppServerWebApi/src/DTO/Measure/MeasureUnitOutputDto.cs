using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Выходная модель единицы измерения.
/// </summary>
public class MeasureUnitOutputDto
{
    /// <summary>
    /// GUID записи.
    /// </summary>
    [Column("_ID")]
    public string? Id { get; set; }
    
    /// <summary>
    /// Условное обозначение в системе.
    /// </summary>
    [Column("_NAME")]
    public string? Name { get; set; }
    
    /// <summary>
    /// Условное обозначение.
    /// </summary>
    [Column("_DESIGNATION")]
    public string? Designation { get; set; }
    
    /// <summary>
    /// Код ОКЕИ.
    /// </summary>
    [Column("_OKEI")]
    public string? OKEI { get; set; }
    
    /// <summary>
    /// Имя рода физической величины.
    /// </summary>
    [Column("_MEASURE_NAME")]
    public string? MeasureName { get; set; }
    
    /// <summary>
    /// GUID рода физической величины.
    /// </summary>
    [Column("_MEASURE_ID")]
    public string? MeasureId { get; set; }
    
    /// <summary>
    /// Признак базовой единицы измерения рода физических величин.
    /// </summary>
    [Column("_IS_BASIC")]
    public bool IsBasic { get; set; }
    
    /// <summary>
    /// Коэффициент перевода из базовой.
    /// </summary>
    [Column("_FROM_BASIC_FACTOR")]
    public double FromBasicFactor { get; set; }
}

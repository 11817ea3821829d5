using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// DTO для единицы измерения.
/// </summary>
public sealed class MeasureUnitDto
{
    /// <summary>
    /// GUID записи.
    /// </summary>
    [Column("_ID")]
    public string? Guid { get; set; }
    
    /// <summary>
    /// Краткое наименование.
    /// </summary>
    [Column("_NAME")]
    public string? Name { get; set; }
    
    /// <summary>
    /// Полное наименование.
    /// </summary>
    [Column("_DESIGNATION")]
    public string? Designation { get; set; }
    
    /// <summary>
    /// Признак базовой единицы измерения.
    /// </summary>
    [Column("_IS_BASIC")]
    public bool IsBasic { get; set; }
}

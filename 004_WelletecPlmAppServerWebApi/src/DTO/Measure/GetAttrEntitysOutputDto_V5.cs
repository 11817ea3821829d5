using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения списка единиц измерения для атрибута.
/// </summary>
public class GetAttrEntitysOutputDto_V5
{
    /// <summary>
    /// ID.
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// GUID.
    /// </summary>
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; }

    /// <summary>
    /// Наименование.
    /// </summary>
    [ColumnNullable("_NAME")]
    public string? MeasureName { get; set; }

    /// <summary>
    /// Флаг единицы измерения по умолчанию.
    /// </summary>
    [Column("_DEFAULT")]
    public bool IsDefaultMeasure { get; set; }
    
    /// <summary>
    /// Код единицы измерения по умолчанию.
    /// </summary>
    [Column("_DEFAULT_UNIT_CODE")]
    public string DefaultUnitCode { get; set; }
    
    /// <summary>
    /// Название единицы измерения по умолчанию.
    /// </summary>
    [Column("_DEFAULT_UNIT_NAME")]
    public string DefaultUnitName { get; set; }
    
    /// <summary>
    /// Условное обозначение единицы измерения по умолчанию.
    /// </summary>
    [Column("_DEFAULT_UNIT_DESIGNATION")]
    public string DefaultUnitDesignation { get; set; }
    
    /// <summary>
    /// Является ли единица измерения по умолчанию базовой.
    /// </summary>
    [ColumnNullable("_DEFAULT_UNIT_IS_BASIC")]
    public bool? DefaultUnitIsBasic { get; set; }
}

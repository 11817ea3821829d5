using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Measure;

/// <summary>
/// Класс выходной модели получения таблицы единиц измерения по типу.
/// </summary>
public class GetTypeTypeEntitysOutputDto_V5
{
    /// <summary>
    ///GUID
    /// </summary>
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; }

    /// <summary>
    /// ENTITY.
    /// </summary>
    [Column("_NAME")]
    public string MeasureName { get; set; }

    /// <summary>
    /// Признак единицы измеррения по умолчанию.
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

/*
 * Declares three row classes for linked-object results that share most columns and differ in what
 * they add. GetLinkedThrough1Dao is the widest, with _ASSEMBLY, _ID_MEASURE and _USAGE.
 * GetLinkedThroughDao drops _ASSEMBLY, and GetLinkedObjectsDao also drops _ID_MEASURE and _USAGE.
 * Each property is bound to its result column by the Column attribute. The classes are sealed, so
 * they cannot be subclassed to add columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo;

/// <summary>
/// IsDocument takes _DOCUMENT as a bool, while the ObjectInfo DTOs take the same column as an int.
/// </summary>
public sealed class GetLinkedThrough1Dao
{
    /// <summary>
    /// Идентификатор версии
    /// </summary>
    [Column("_ID_VERSION")]
    public int VersionId
    {
        get;
        set;
    }

    /// <summary>
    /// Название типа объекта
    /// </summary>
    [Column("_TYPE")]
    public string TypeName
    {
        get;
        set;
    }

    /// <summary>
    /// Является ли объект документом
    /// </summary>
    [Column("_DOCUMENT")]
    public bool IsDocument
    {
        get;
        set;
    }

    /// <summary>
    /// Название состояния объекта
    /// </summary>
    [Column("_STATE")]
    public string StateName
    {
        get;
        set;
    }

    /// <summary>
    /// Обозначение изделия
    /// </summary>
    [Column("_PRODUCT")]
    public string ProductName
    {
        get;
        set;
    }

    /// <summary>
    /// Версия объекта
    /// </summary>
    [Column("_VERSION")]
    public string Version
    {
        get;
        set;
    }

    /// <summary>
    /// Состав
    /// </summary>
    [Column("_ASSEMBLY")]
    public string Assembly
    {
        get;
        set;
    }

    /// <summary>
    /// Минимальное количество
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity
    {
        get;
        set;
    }

    /// <summary>
    /// Максимальное количество
    /// </summary>
    [Column("_MAX_QUANTITY")]
    public double MaxQuantity
    {
        get;
        set;
    }

    /// <summary>
    /// GUID единицы измерения
    /// </summary>
    [Column("_ID_MEASURE")]
    public string MeasureGuid
    {
        get;
        set;
    }

    /// <summary>
    /// Идентификатор версии использования
    /// </summary>
    [Column("_USAGE")]
    public int UsageVersionId
    {
        // _USAGE is read here as a version id; it is the same column the Ex DTO calls UsAge.
        get;
        set;
    }

    /// <summary>
    /// Уровень доступа
    /// </summary>
    [Column("_ACCESSLEVEL")]
    public int AccessLevel
    {
        get;
        set;
    }

    /// <summary>
    /// Идентификатор текстовой метки
    /// </summary>
    [Column("_LABEL")]
    public int Label
    {
        get;
        set;
    }

    /// <summary>
    /// Текст текстовой метки
    /// </summary>
    [Column("_LABEL_NAME")]
    public string LabelName
    {
        get;
        set;
    }

    /// <summary>
    /// Идентификатор блокировки
    /// </summary>
    [Column("_LOCKED")]
    public int Locked { get; set; }
}
/// <summary>
/// Has the same columns as GetLinkedThrough1Dao minus _ASSEMBLY. It has no doc comments of its own,
/// so see that class's documentation for the matching column names.
/// </summary>
public sealed class GetLinkedThroughDao
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_TYPE")]
    public string TypeName { get; set; }

    /// <summary>
    /// As in GetLinkedThrough1Dao, _DOCUMENT is taken as a bool here.
    /// </summary>
    [Column("_DOCUMENT")]
    public bool IsDocument { get; set; }

    [Column("_STATE")]
    public string StateName { get; set; }

    [Column("_PRODUCT")]
    public string ProductName { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }
    
    /// <summary>
    /// Quantity bounds are non-nullable, so an unassigned bound reads as 0.
    /// </summary>
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }
    
    [Column("_ID_MEASURE")]
    public string MeasureGuid { get; set; }

    [Column("_USAGE")]
    public int UsageVersionId { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    [Column("_LOCKED")]
    public int Locked { get; set; }
}

/// <summary>
/// The narrowest of the three, with no assembly, measure or usage columns, so a result that carries
/// them has nowhere to put those values in this class.
/// </summary>
public sealed class GetLinkedObjectsDao
{
    [Column("_ID_VERSION")]
    public int VersionId { get; set; }

    [Column("_TYPE")]
    public string TypeName { get; set; }

    [Column("_DOCUMENT")]
    public bool IsDocument { get; set; }

    [Column("_STATE")]
    public string StateName { get; set; }

    [Column("_PRODUCT")]
    public string ProductName { get; set; }

    [Column("_VERSION")]
    public string Version { get; set; }
  
    [Column("_MIN_QUANTITY")]
    public double MinQuantity { get; set; }

    [Column("_MAX_QUANTITY")]
    public double MaxQuantity { get; set; }

    [Column("_ACCESSLEVEL")]
    public int AccessLevel { get; set; }

    [Column("_LABEL")]
    public int Label { get; set; }

    [Column("_LABEL_NAME")]
    public string LabelName { get; set; }

    /// <summary>
    /// _LOCKED is an int here, as in the other two classes, where GetLinkedThrough1Dao describes it
    /// as a lock identifier.
    /// </summary>
    [Column("_LOCKED")]
    public int Locked { get; set; }
}

using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// One quick parameter of a fixed context rule. These rows describe the items sent in
/// QuickParamValues.
/// </summary>
public class GetFixedContextRuleQuickParamValuesOutputDto
{
    /// <summary>
    /// Тип параметра
    /// 1 состав
    /// 2 действие
    /// 3 атрибут
    /// 4 состояние
    /// 11 факт исполнения действия
    /// 12 исполнитель действия
    /// 13 организация исполнитель действия
    /// 14 дата исполнения действия
    /// 15 факт отклонения действия
    /// 21 владелец
    /// 31 дата создания
    /// 32 дата модификации
    /// </summary>
    [ColumnAttribute("_PARAMTYPE")]
    public int ParamType { get; set; }

    /// <summary>
    /// Имя параметра
    /// </summary>
    [ColumnAttribute("_PARAMNAME")]
    public string ParamName { get; set; }

    /// <summary>
    /// Значение параметра
    /// </summary>
    [ColumnAttribute("_PARAMVALUE")]
    public string ParamValue { get; set; }

    /// <summary>
    /// Тип значения параметра
    /// Значения:
    /// 1 число
    /// 2 дата
    /// 3 строка
    /// </summary>
    [ColumnAttribute("_VALUETYPE")]
    public int ValueType { get; set; }

    /// <summary>
    /// Признак того, что для параметра не задано значение
    /// </summary>
    [ColumnAttribute("_ISANYVALUE")]
    public int IsAnyValue { get; set; }
}

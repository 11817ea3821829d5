using System.Collections.Generic;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// Request body for building the effectivity tree from the version in VersionId.
/// </summary>
public class GetDynamicTreeInputDto
{
    /// <summary>
    /// Идентификатор версии рассматриваемого объекта
    /// </summary>
    public int VersionId { get; set; }

    /// <summary>
    /// Идентификатор правила нужно указывать только в том случае, если отбор объектов
    /// выполняется по критерию совместимости с конкретными объектами тех типов связей,
    /// которые заданы во входных структурах.
    ///
    /// ruleId равный 0 означает, что отбор объектов выполняется по всем версиям, указанным
    /// в фиксированном контексте.
    /// </summary>
    public int RuleId { get; set; }

    /// <summary>
    /// Идентификатор рассматриваемой версии конечного изделия из фиксированного контекста
    /// </summary>
    public int FinalProductId { get; set; }

    /// <summary>
    /// Путь рассматриваемого объекта
    /// </summary>
    public int[] Path { get; set; }

    /// <summary>
    /// Список значений переменных в правиле
    /// Описание свойств в GetFixedContextRuleQuickParamValuesOutputDto, ClearFixedContextRuleQuickParamValuesInputDto, AddFixedContextRuleQuickParamValuesInputDto
    /// </summary>
    public List<JsonElement> QuickParamValues { get; set; }

    /// <summary>
    /// Идентификатор фиксированного контекста
    /// </summary>
    public int FixedContextId { get; set; }

    /// <summary>
    /// Типы связей с дочерними объектами
    /// </summary>
    public string VerticalDownLinkTypes { get; set; }

    /// <summary>
    /// Типы связей с родительскими объектами
    /// </summary>
    public string VerticalUpLinkTypes { get; set; }

    /// <summary>
    /// Типы связей с сопутствующими объектами
    /// </summary>
    public string HorizontalLinkTypes { get; set; }

    /// <summary>
    /// Флаг необходимости отбора объектов по точному соответствию их структурному контексту.
    ///
    /// Структурный контекст объекта определяется по его положению в структуре связей
    /// с другими объектами того же типа.
    /// </summary>
    public bool ExactStructure { get; set; }
    
    /// <summary>
    /// Флаг необходимости загрузки атрибутов связанных объектов
    /// </summary>
    public bool NeedAttributes { get; set; }

    /// <summary>
    /// Флаг необходимости выгрузки только прошедших этап проверки объектов
    /// </summary>
    public bool OnlyPassedVersions { get; set; }

    /// <summary>
    /// Фильтр по storage объектам
    /// </summary>
    public int Mode { get; set; }

    /// <summary>
    /// Опции поиска
    /// </summary>
    public int Options { get; set; }
}

using System.Collections.Generic;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// Параметры метода проверки объекта на вхождение в область действия правила эффективности
/// </summary>
public class CheckObjectByEffRuleWithRootVersionInputDto
{
    /// <summary>
    /// Типы добавляемых записей
    /// </summary>
    public string TypeName { get; set; }

    /// <summary>
    /// Маска изделий проверяемых объектов
    /// </summary>
    public string Product { get; set; }

    /// <summary>
    /// Идентификатор правила
    /// </summary>
    public int RuleId { get; set; }

    /// <summary>
    /// Контекст рассматриваемой версии
    /// </summary>
    public int ContextVersionId { get; set; }

    /// <summary>
    /// Список значений переменных в правиле
    /// Описание свойств в GetFixedContextRuleQuickParamValuesOutputDto, ClearFixedContextRuleQuickParamValuesInputDto, AddFixedContextRuleQuickParamValuesInputDto
    /// </summary>
    public List<JsonElement> QuickParamValues { get; set; }
    
    /// <summary>
    /// Идентификатор корневой версии
    /// </summary>
    public int RootVersionId { get; set; }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// Ответ метода проверки объекта на вхождение в область действия правила эффективности
/// </summary>
public class CheckObjectByEffRuleWithRootVersionOutputDto
{
    /// <summary>
    /// Идентификатор версии объекта
    /// </summary>
    [ColumnAttribute("_VERSION_ID")]
    public int VersionId { get; set; }

    /// <summary>
    /// Идентификатор строки правила
    /// </summary>
    [ColumnAttribute("_RULE_STRING_ID")]
    public int RuleStringId { get; set; }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// One effectivity rule row.
/// </summary>
public class GetEffRulesOutputDto
{
    /// <summary>
    /// Идентификатор правила
    /// </summary>
    [ColumnAttribute("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Имя правила
    /// </summary>
    [ColumnAttribute("_NAME")]
    public string Name { get; set; }

    /// <summary>
    /// Признак единственной версии в системе в диапазоне действия правила
    /// 0 – высчитывается исходя из настроек правила
    /// 1- в диапазон действия правила должна попасть только одна версия с одним и тем же набором подключений
    /// </summary>
    [ColumnAttribute("_SINGLE_VERSION")]
    public int SingleVersion { get; set; }
    
    /// <summary>
    /// Признак пренадлежности правила текущей системе
    /// </summary>
    [ColumnAttribute("_IS_OWN")]
    public int IsOwn { get; set; }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity;

/// <summary>
/// One effectivity setting row.
/// </summary>
public class GetEffsOutputDto
{
    /// <summary>
    /// Идентификатор настройки эффективности
    /// </summary>
    [ColumnAttribute("_EFF_ID")]
    public int EffId { get; set; }

    /// <summary>
    /// Имя эффективности
    /// </summary>
    [ColumnAttribute("_EFF_NAME")]
    public string EffName { get; set; }

    /// <summary>
    /// Признак ссылки на конечное изделие
    /// </summary>
    [ColumnAttribute("_CAN_REF_END_PRODUCT")]
    public bool CanRefEndProduct { get; set; }
}

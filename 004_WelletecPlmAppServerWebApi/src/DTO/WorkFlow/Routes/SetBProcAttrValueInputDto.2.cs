using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Input for setting a process attribute. Required rejects null at model validation, before the
/// BPROC_NEGATIVE_EMPTYVALUE error can occur.
/// </summary>
public sealed class SetBProcAttrValueInputDto
{
    /// <summary>
    /// Новое значение атрибута. NULL - ошибка BPROC_NEGATIVE_EMPTYVALUE.
    /// </summary>
    [Required]
    public string Value { get; set; } = null!;

    /// <summary>
    /// Флаг проверки прав доступа (необходим с учетом SetStageConsiderAccessStateAttrFn).
    /// </summary>
    public bool CheckAccess { get; set; } = true;
}

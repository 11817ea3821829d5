namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Input for setting the value of a stage attribute.
/// </summary>
public sealed class SetStageAttrValueInputDto
{
    /// <summary>
    /// Новое значение атрибута.
    /// </summary>
    public string? Value { get; set; }

    /// <summary>
    /// Флаг проверки прав доступа (необходим с учётом SetStageConsiderAccessStateAttrFn).
    /// </summary>
    public bool CheckAccess { get; set; } = true;
}

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Input for renaming a process; null is allowed by the type but makes the call fail with
/// BPROC_NEGATIVE_EMPTYVALUE.
/// </summary>
public sealed class RenameProcessInputDto
{
    /// <summary>
    /// Новое имя бизнес-процесса.
    /// Если передано null, выполнение метода завершится ошибкой BPROC_NEGATIVE_EMPTYVALUE.
    /// </summary>
    public string? NewName { get; set; }
}

namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Параметры бизнес-процесса для обновления.
/// </summary>
public class UpdateRoutePropertiesDto
{
    /// <summary>
    /// Новый инициатор процесса (идентификатор пользователя); без значения инициатор не меняется.
    /// </summary>
    public int? NewInitiatorSection { get; set; }
}

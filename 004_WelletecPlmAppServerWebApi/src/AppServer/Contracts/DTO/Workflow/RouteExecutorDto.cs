namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Исполнитель элемента бизнес-процесса: должность или роль (не обе сразу).
/// </summary>
public class RouteExecutorDto
{
    public int? PostId { get; set; }

    public int? RoleId { get; set; }
}

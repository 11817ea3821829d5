namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Исполнитель элемента бизнес-процесса: пользователь, должность или роль (группа пользователей; не должность и роль сразу).
/// </summary>
public class RouteExecutorDto
{
    public int? UserId { get; set; }

    public int? PostId { get; set; }

    public int? RoleId { get; set; }
}

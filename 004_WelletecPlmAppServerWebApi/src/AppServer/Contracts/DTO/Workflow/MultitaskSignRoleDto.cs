namespace AppServer.Contracts.DTO.Workflow;

/// <summary>
/// Роль подписи исполнителя мультизадания.
/// </summary>
public class MultitaskSignRoleDto
{
    public int? SignRoleId { get; set; }
}

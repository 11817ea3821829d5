using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для создания новой подзадачи бизнес-процесса.
/// </summary>
public class CreateSubFlowInputDto
{
    /// <summary>
    /// Unlike TRouteId, this carries no description; the two route ids are kept as separate values.
    /// </summary>
    public int RouteId { get; set; }

    /// <summary>
    /// Идентификатор бизнес-процесса.
    /// </summary>
    public int TRouteId { get; set; }

    /// <summary>
    /// Роль исполнителей.
    /// </summary>
    public int? RoleId { get; set; }

    /// <summary>
    /// Исполнитель.
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    /// Заголовок.
    /// </summary>
    public string Task { get; set; }

    /// <summary>
    /// Продолжительность выполнения, мин.
    /// </summary>
    public int TimeLimit { get; set; }

    /// <summary>
    /// Запланированная дата исполнения.
    /// </summary>
    public DateTime? PlanEnd { get; set; }

    /// <summary>
    /// Возможность принудительно перевести задание выполненным.
    /// </summary>
    public bool CanControl { get; set; }

    /// <summary>
    /// Флаг, указывающий, что задание активно.
    /// </summary>
    public bool Active { get; set; }

    /// <summary>
    /// Флаг обязательного выполнения подзадач.
    /// </summary>
    public bool CanStopWith { get; set; }

    /// <summary>
    /// Разрешить последующее старт задания старт задания еще не завершенное задание.
    /// </summary>
    public bool CanTransform { get; set; }

    /// <summary>
    /// Предельное время на выполнение, мин.
    /// </summary>
    public int TimeConstraint { get; set; }

    /// <summary>
    /// Критическое время исполнения.
    /// </summary>
    public LimitPointTypes FromBpStart { get; set; }
}

using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для создания новой стадии бизнес-процесса.
/// </summary>
public class CreateStageInputDto
{
    /// <summary>
    /// Заголовок.
    /// </summary>
    public string Task { get; set; }

    /// <summary>
    /// Критический срок.
    /// </summary>
    public int? CriticalTerm { get; set; }

    /// <summary>
    /// Планируемая дата исполнения.
    /// </summary>
    public DateTime? DatePlan { get; set; }

    /// <summary>
    /// Возможность принудительного выполнения стадии.
    /// </summary>
    public bool CanControl { get; set; }

    /// <summary>
    /// Признак активности стадии.
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Роль исполнителей/согласующих.
    /// </summary>
    public int? RoleId { get; set; }

    /// <summary>
    /// Исполнитель.
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    /// Идентификатор бизнес-процесса, к которой принадлежит создаваемая стадия.
    /// </summary>
    public int RouteId { get; set; }

    /// <summary>
    /// Разрешить последующее старт задания старт задания еще не завершенное задание.
    /// </summary>
    public bool CanTransform { get; set; }

    /// <summary>
    /// Предельный срок.
    /// </summary>
    public int? TimeConstraint { get; set; }

    /// <summary>
    /// Критический срок исполнения.
    /// </summary>
    public LimitPointTypes FromBpStart { get; set; }
}

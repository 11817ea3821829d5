using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Workflow;

/// <summary>
/// Объект входящий параметров для создания новой мультизадачи бизнес-процесса.
/// </summary>
public class CreateMultiTaskInputDto
{
    /// <summary>
    /// Идентификатор бизнес-процесса, который создается.
    /// </summary>
    public int RouteId { get; set; }

    /// <summary>
    /// Заголовок.
    /// </summary>
    public string Task { get; set; }

    /// <summary>
    /// Продолжительность выполнения, мин.
    /// </summary>
    public int? TimeLimit { get; set; }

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
    public bool IsActive { get; set; }

    /// <summary>
    /// Предельное время на выполнение, мин.
    /// </summary>
    public int? TimeConstraint { get; set; }

    /// <summary>
    /// Критическое время исполнения.
    /// </summary>
    public LimitPointTypes CheckBpStart { get; set; }

    /// <summary>
    /// Условие выполнения.
    /// </summary>
    public int Quorum { get; set; }

    /// <summary>
    /// Тип условия выполнения.
    /// </summary>
    [Range((int)QuorumUnits.Percentage, (int)QuorumUnits.Value)]
    public QuorumUnits QuorumUnit { get; set; } = QuorumUnits.Percentage;

    /// <summary>
    /// В значения true задание переходит в состояние "отклонено" сразу после отклонения первым утверждающим.
    /// </summary>
    public bool RejectImmediate { get; set; }

    /// <summary>
    /// Рабочие, назначенные мультизадаче.
    /// </summary>
    public AppointerWorkers AppointerWorkers { get; set; }
}

using System;
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteTasks;

/// <summary>
/// Модификация задачи этапа
/// </summary>
public sealed class V4_UpdateStageInputDto
{
    /// <summary>
    /// Every field is nullable, so each one can be left out of the request and then arrives as
    /// null. PostId, UserId and RoleId carry the executor, as in the executor inputs.
    /// </summary>
    public string Task { get; set; }
    public int? CriticalTerm { get; set; }
    public DateTime? DatePlan { get; set; }
    public bool? CanControl { get; set; }
    /// <remarks>Является ли задача активной, то есть она сейчас на исполнении. Неактивными не бывают текущие задачи.</remarks>
    public bool? IsActive { get; set; }
    public int? PostId { get; set; }
    public int? UserId { get; set; }
    /// <remarks>Может ли задача быть трансформирована в подпроцесс</remarks>
    public bool? CanTransform { get; set; }
    public int? TimeConstraint { get; set; }
    public LimitPointTypes? FromBpStart { get; set; }
    
    /// <summary>
    /// Новый идентификатор роли (UserType), через которую входит этот пользователь.
    /// </summary>
    public int? RoleId { get; set; }
}

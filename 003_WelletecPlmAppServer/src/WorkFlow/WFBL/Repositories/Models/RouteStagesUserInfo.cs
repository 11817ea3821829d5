using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает информацию о пользователе этапа маршрута.
/// </summary>
public sealed class RouteStagesUserInfo
{
    /// <summary>
    /// Идентификатор пользователя.
    /// </summary>
    public int? UserId { get; set; }
    /// <summary>
    /// Идентификатор должности.
    /// </summary>
    public int? PostId { get; set; }
    /// <summary>
    /// Имя должности.
    /// </summary>
    public string PostName { get; set; }
    /// <summary>
    /// Имя группы.
    /// </summary>
    public string UserGroupName { get; set; }
    /// <summary>
    /// Логин пользователя.
    /// </summary>
    public string UserLogin { get; set; }
    /// <summary>
    /// ФИО пользователя.
    /// </summary>
    public string UserFullName { get; set; }
    /// <summary>
    /// Решение исполнителя.
    /// </summary>
    public MultiTaskDecisions Decision { get; set; }
}

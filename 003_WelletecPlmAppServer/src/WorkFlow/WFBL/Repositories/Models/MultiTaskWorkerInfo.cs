using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Repositories.Models;

/// <summary>
/// Описывает информацию о пользователе мультизадания.
/// </summary>
public sealed class MultiTaskWorkerInfo
{
    /// <summary>
    /// Идентификатор пользователя из таблицы $ROUTE_MULTITASK.
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// Идентификатор маршрута к которому привязан элемент мул. задания.
    /// </summary>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }
    /// <summary>
    /// Идентификатор мул. задания.
    /// </summary>
    [Column("_ID_STAGE")]
    public int MultiTaskId { get; set; }
    /// <summary>
    /// Идентификатор должности.
    /// </summary>
    [Column("_ID_ROLE")]
    public int? PostId { get; set; }
    /// <summary>
    /// Имя должности.
    /// </summary>
    [Column("_ROLE_NAME")]
    public string PostName { get; set; }
    /// <summary>
    /// Идентификатор пользователя.
    /// </summary>
    [Column("_ID_USER")]
    public int? UserId { get; set; }
    /// <summary>
    /// Логин пользователя.
    /// </summary>
    [Column("_USER_NAME")]
    public string UserLogin { get; set; }
    /// <summary>
    /// ФИО пользователя.
    /// </summary>
    [Column("_USER_FULLNAME")]
    public string UserFullName { get; set; }
    /// <summary>
    /// Идентификатор группы.
    /// </summary>
    [Column("_USER_GROUP_ID")]
    public int? UserGroupId { get; set; }
    /// <summary>
    /// Имя группы.
    /// </summary>
    [Column("_USER_GROUP_NAME")]
    public string UserGroupName { get; set; }
    /// <summary>
    /// Идентификатор роли.
    /// </summary>
    [Column("_SIGNROLE_ID")]
    public int? SignRoleId { get; set; }
    /// <summary>
    /// Имя роли.
    /// </summary>
    [Column("_SIGNROLE_NAME")]
    public string SignRoleName { get; set; }
    /// <summary>
    /// Решение исполнителя.
    /// </summary>
    [Column("_DECISION")]
    public MultiTaskDecisions Decision { get; set; }
    /// <summary>
    /// Дата принятия решения.
    /// </summary>
    [Column("_DECISION_DATE")]
    public DateTime? DecisionDate { get; set; }
    /// <summary>
    /// Комментарии исполнителя. Причина принятия решения, замечания.
    /// </summary>
    [Column("_RESOLUTION")]
    public string DecisionComment { get; set; }
}

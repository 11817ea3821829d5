using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

/// <summary>
/// Row for one object attached to a process, or to a task or stage of it.
/// </summary>
public sealed class GetBPAttachedObjectsOutputDto
{
    /// <summary>
    /// Способ привязки объекта к процессу.
    /// </summary>
    [Column("_ATTACHED_TO")]
    public ObjectAttachmentTypes AttachmentType { get; set; }

    /// <summary>
    /// Идентификатор задачи или этапа процесса.
    /// </summary>
    [Column("_STAGE_ID")]
    public int? StageId { get; set; }

    /// <summary>
    /// Текст задачи.
    /// </summary>
    [Column("_TASK")]
    public string? TaskText { get; set; }

    /// <summary>
    /// Признак того, что этап в данный момент является активным.
    /// </summary>
    [Column("_ACTUATED")]
    public bool? IsActive { get; set; }

    /// <summary>
    /// Идентификатор объекта.
    /// </summary>
    [Column("_OBJECT_ID")]
    public int? Id { get; set; }

    /// <summary>
    /// Количество открытых замечаний, которые есть у объекта.
    /// </summary>
    public int? OpenIssuesCount { get; set; }

    /// <summary>
    /// Идентификатор жизненного цикла объекта.
    /// </summary>
    [Column("_OBJECT_STATE_ID")]
    public int? StateId { get; set; }

    /// <summary>
    /// Идентификатор типа объекта.
    /// </summary>
    [Column("_OBJECT_TYPE_ID")]
    public int? TypeId { get; set; }

    /// <summary>
    /// Имя (обозначение) объекта.
    /// </summary>
    [Column("_PRODUCT")]
    public string? Name { get; set; }

    /// <summary>
    /// Версия объекта.
    /// </summary>
    [Column("_VERSION")]
    public string? Version { get; set; }

    /// <summary>
    /// Идентификатор пользователя.
    /// </summary>
    [Column("_USER_ID")]
    public int? UserId { get; set; }

    /// <summary>
    /// Логин пользователя.
    /// </summary>
    [Column("_USER_NAME")]
    public string? UserLogin { get; set; }

    /// <summary>
    /// Полное имя пользователя.
    /// </summary>
    [Column("_USER_FULLNAME")]
    public string? UserFullName { get; set; }
}

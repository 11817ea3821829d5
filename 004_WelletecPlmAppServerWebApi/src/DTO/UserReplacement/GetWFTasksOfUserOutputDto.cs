using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// One stage assigned to the user, together with its route and the object that owns the route. Id
/// is the stage and RouteId is the route. Route and stage states are read straight into
/// ProcessStates and StageStates. Type carries no Column attribute, unlike every other field here.
/// </summary>
public class GetWFTasksOfUserOutputDto
{
    /// <summary>
    /// ID этапа
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Описание этапа
    /// </summary>
    [Column("_NAME")]
    public string Description { get; set; }

    /// <summary>
    /// ID маршрута
    /// </summary>
    [Column("_ID_ROUTE")]
    public int RouteId { get; set; }

    /// <summary>
    /// Название маршрута
    /// </summary>
    [Column("_ROUTENAME")]
    public string RouteName { get; set; }

    /// <summary>
    /// Состояние маршрута
    /// </summary>
    [Column("_WF_STATE")]
    public ProcessStates RouteState { get; set; }

    /// <summary>
    /// ID владельца
    /// </summary>
    [Column("_OWNER_ID")]
    public int OwnerId { get; set; }

    /// <summary>
    /// Unix-имя владельца
    /// </summary>
    [Column("_OWNER_NAME")]
    public string OwnerName { get; set; }

    /// <summary>
    /// Полное имя владельца
    /// </summary>
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }

    /// <summary>
    /// ID объекта-владельца
    /// </summary>
    [Column("_PDM_ID")]
    public int ObjectId { get; set; }

    /// <summary>
    /// Наименование типа объекта-владельца
    /// </summary>
    [Column("_PDM_TYPE")]
    public string ObjectTypeName { get; set; }

    /// <summary>
    /// Обозначение объекта-владельца
    /// </summary>
    [Column("_PDM_PRODUCT")]
    public string ObjectName { get; set; }

    /// <summary>
    /// Версия объекта-владельца
    /// </summary>
    [Column("_PDM_VERSION")]
    public string ObjectVersion { get; set; }

    /// <summary>
    /// Тип этапа
    /// </summary>
    public StageTypes Type { get; set; }
    /// <summary>
    /// Состояние этапа
    /// </summary>
    [Column("_EXEC_STATE")]
    public StageStates State { get; set; }

}

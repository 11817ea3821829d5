using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserReplacement;

/// <summary>
/// One route of the user. _WF_STATE is read straight into ProcessStates, so stored values must
/// match the numbers of that enum. Description carries the route name from _NAME, and the object
/// fields describe the object that owns the route.
/// </summary>
public class GetBProcOfUserOutputDto
{
    /// <summary>
    /// ID маршрута
    /// </summary>
    [Column("_ID")]
    public int Id { get; set; }

    /// <summary>
    /// Название маршрута
    /// </summary>
    [Column("_NAME")]
    public string Description { get; set; }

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
}

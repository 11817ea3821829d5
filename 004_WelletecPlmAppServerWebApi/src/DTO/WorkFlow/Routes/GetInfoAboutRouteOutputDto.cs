/*
 * Holds the detail view of one route. Each property with a Column attribute pairs with the named
 * underscore-prefixed field. The fields cover identity, owner, dates, state, the typical-route
 * link, lock, parent route and stage, auto-completion, and the linked object's PDM data. Several
 * property names differ from their fields, so search by the Column string when tracing a field.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using AppServer.Contracts.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetInfoAboutRouteOutputDto
{
    [Column("_ID_ROUTE")]
    public int Id { get; set; }

    [Column("_ROUTENAME")]
    public string Name { get; set; }

    [Column("_ID_OWNER")]
    public int OwnerId { get; set; }

    /// <summary>
    /// OwnerLogin reads _OWNERNAME, the same field that the list DTOs expose as OwnerName.
    /// </summary>
    [Column("_OWNERNAME")]
    public string OwnerLogin { get; set; }

    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }

    [Column("_DATE_CREATE")]
    public DateTime DateOfCreate { get; set; }

    [Column("_DATE_CHANGE")]
    public DateTime? LastChangedDate { get; set; }

    [Column("_PDM_ID")]
    public int? ObjectId { get; set; }

    [Column("_WF_STATE")]
    public ProcessStates State { get; set; }

    [Column("_IS_TYPICAL")]
    public bool IsTypical { get; set; }

    /// <summary>
    /// TypicalRouteId reads _ID_BASEPROC and is nullable, so a route without that link keeps null.
    /// </summary>
    [Column("_ID_BASEPROC")]
    public int? TypicalRouteId { get; set; }


    /// <summary>
    /// TypicalRouteName has no Column attribute, so it is not paired with any field and stays null
    /// unless other code assigns it.
    /// </summary>
    public string TypicalRouteName { get; set; }

    [Column("_TASK")]
    public string TaskText { get; set; }

    [Column("_DATE_START")]
    public DateTime? StartDate { get; set; }

    [Column("_DATE_STOP")]
    public DateTime? EndDate { get; set; }

    [Column("_LOCKED")]
    public bool IsLocked { get; set; }

    [Column("_LOCKED_NAME")]
    public string UserLoginWhoLocked { get; set; }

    [Column("_PARENT_ID_ROUTE")]
    public int? ParentRouteId { get; set; }

    [Column("_PARENT_ID_STAGE")]
    public int? ParentStageId { get; set; }

    [Column("_IS_AUTO_COMPLETION")]
    public bool IsAutoCompletion { get; set; }


    [Column("_RESULT_CODE")]
    public int ResultCode { get; set; }


    [Column("_PDM_TYPE")]
    public string? ObjectType { get; set; }

    /// <summary>
    /// ObjectName reads _PDM_PRODUCT, and ObjectId above reads _PDM_ID as a nullable int.
    /// </summary>
    [Column("_PDM_PRODUCT")]
    public string ObjectName { get; set; }

    [Column("_PDM_VERSION")]
    public string? ObjectVersion { get; set; }

    [Column("_PDM_STATE")]
    public string? ObjectState { get; set; }

    [Column("_PDM_ISDOCUMENT")]
    public bool? ObjectIsDocument { get; set; }

    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? ObjectAccessLevel { get; set; }

    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? ObjectLocked { get; set; }
}

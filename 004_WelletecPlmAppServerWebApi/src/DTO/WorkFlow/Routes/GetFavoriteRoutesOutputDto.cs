/*
 * Holds one favorite-route row. Each property is paired by its Column attribute with an
 * underscore-prefixed field. The fields cover route identity, owner, dates, state, lock, parent
 * route, the linked PDM object, a warning flag and the result code.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using AppServer.Contracts.Enums.Workflow;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public class GetFavoriteRoutesOutputDto
{
    [Column("_ID_ROUTE")]
    public int Id { get; set; }

    [Column("_ROUTENAME")]
    public string RouteName { get; set; }

    [Column("_ID_OWNER")]
    public int OwnerId { get; set; }

    [Column("_OWNERNAME")]
    public string OwnerName { get; set; }

    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }

    [Column("_DATE_CREATE")]
    public DateTime DateCreate { get; set; }

    [Column("_DATE_START")]
    public DateTime? DateStart { get; set; }

    /// <summary>
    /// DateEnd reads the _DATE_STOP field; it and DateStart are both nullable, so either date may
    /// be null.
    /// </summary>
    [Column("_DATE_STOP")]
    public DateTime? DateEnd { get; set; }

    [Column("_TASK")]
    public string Task { get; set; }

    [Column("_WF_STATE")]
    public ProcessStates State { get; set; }

    [Column("_LOCKED")]
    public bool Locked { get; set; }

    [Column("_LOCKED_NAME")]
    public string LockedName { get; set; }


    [Column("_PARENT_ID_ROUTE")]
    public int ParentRouteId { get; set; }

    [Column("_PDM_ID")]
    public int PdmId { get; set; }

    [Column("_PDM_TYPE")]
    public string? PdmType { get; set; }

    [Column("_PDM_PRODUCT")]
    public string PdmProduct { get; set; }

    [Column("_PDM_VERSION")]
    public string? PdmVersion { get; set; }

    [Column("_PDM_STATE")]
    public string? PdmState { get; set; }

    [Column("_PDM_ISDOCUMENT")]
    public bool? PdmIsDocument { get; set; }

    [Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? PdmAccessLevel { get; set; }

    [Column("_PDM_LOCKED")]
    public ObjectLockedVariants? PdmLocked { get; set; }


    /// <summary>
    /// HasWarnings is nullable, so a missing _WARNING value stays null rather than reading as
    /// false.
    /// </summary>
    [Column("_WARNING")]
    public bool? HasWarnings { get; set; }

    [Column("_RESULT_CODE")]
    public int ResultCode { get; set; }
}

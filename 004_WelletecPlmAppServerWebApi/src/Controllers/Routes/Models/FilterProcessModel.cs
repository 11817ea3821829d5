/*
 * Holds one process row for filtered process lists. Each Column attribute names the result column
 * a property corresponds to. The properties without a column hold data used by filtering, such as
 * favorite status, subscriber and executor ids and attribute values. They keep their defaults
 * unless code sets them: false, null, or empty lists. The filter configuration selects these
 * properties through expressions, and MapToDto copies the column-backed ones to the output DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AppServer.Contracts.Enums.Workflow;
using Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.Controllers.Routes.Models;

using Common = Welletec.Plm.Common;

public sealed class FilterProcessModel
{
    [Common.Mapping.Column("_ID_ROUTE")]
    public int Id { get; set; }
        
    [Common.Mapping.Column("_ROUTENAME")]
    public string Name { get; set; }
        
    /// <summary>
    /// Typed with the contracts ProcessStates; MapToDto casts it to the DTO's enum by number.
    /// </summary>
    [Common.Mapping.Column("_WF_STATE")]
    public ProcessStates State { get; set; }
        
    [Common.Mapping.Column("_ID_OWNER")]
    public int OwnerId { get; set; }
        
    [Common.Mapping.Column("_OWNERNAME")]
    public string OwnerName { get; set; }
        
    [Common.Mapping.Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }
        
    [Common.Mapping.Column("_DATE_CREATE")]
    public DateTime DateOfCreate { get; set; }
        
    [Common.Mapping.Column("_DATE_START")]
    public DateTime? StartDate { get; set; }
        
    [Common.Mapping.Column("_DATE_CHANGE")]
    public DateTime? LastChangedDate { get; set; }
        
    [Common.Mapping.Column("_DATE_STOP")]
    public DateTime? EndDate { get; set; }
        
    [Common.Mapping.Column("_PDM_PRODUCT")]
    public string PdmProduct { get; set; }
        
    [Common.Mapping.Column("_PARENT_ID_ROUTE")]
    public int ParentRouteId { get; set; }
        
    [Common.Mapping.Column("_PDM_ID")]
    public int PdmId { get; set; }
        
    [Common.Mapping.Column("_TASK")]
    public string Task { get; set; }
        
    [Common.Mapping.Column("_LOCKED")]
    public bool IsLocked { get; set; }
        
    [Common.Mapping.Column("_LOCKED_NAME")]
    public string UserLoginWhoLocked { get; set; }
        
    [Common.Mapping.Column("_RESULT_CODE")]
    public int ResultCode { get; set; }
        
    /// <summary>
    /// Nullable, like the other bool? and enum? properties, so an unset value stays null rather
    /// than false.
    /// </summary>
    [Common.Mapping.Column("_WARNING")]
    public bool? HasWarnings { get; set; }
        
    [Common.Mapping.Column("_PDM_TYPE")]
    public string PdmType { get; set; }
        
    [Common.Mapping.Column("_PDM_VERSION")]
    public string PdmVersion { get; set; }
        
    [Common.Mapping.Column("_PDM_STATE")]
    public string PdmState { get; set; }
        
    [Common.Mapping.Column("_PDM_ISDOCUMENT")]
    public bool? PdmIsDocument { get; set; }
        
    [Common.Mapping.Column("_PDM_ACCESSLEVEL")]
    public AccessLevels? PdmAccessLevel { get; set; }
        
    [Common.Mapping.Column("_PDM_LOCKED")]
    public ObjectLockedVariants? PdmLocked { get; set; }
        
    [Common.Mapping.Column("_ID_BASEPROC")]
    public int TypicalRouteId { get; set; }
        
    /// <summary>
    /// No column; the isFavorite filter key selects this property.
    /// </summary>
    public bool IsFavorite { get; set; }

    /// <summary>
    /// No column; the pdmTypeId filter key selects this value, and null stays null.
    /// </summary>
    public int? PdmTypeId { get; set; }
    
    public bool IsCurrentUserSubscriber { get; set; }
    
    /// <summary>
    /// Starts as an empty list, so the subscribers projection sees no ids rather than null unless
    /// null is assigned.
    /// </summary>
    public List<int> Subscribers { get; set; } = [];
    
    public List<int> Executors { get; set; } = [];

    /// <summary>
    /// Source for every attributes* filter key; an empty list gives empty sequences for all four.
    /// </summary>
    public List<GetBProcAttrValuesOutputDto> Attributes { get; set; } = [];
}

/*
 * Holds one rights row for a single typical process, with the same columns and property types as
 * GetListRightOnTBPGroupOutputDto; _RIGHT_RUN and _RIGHT_EDITAPLY map to CanCreateAndRun and
 * CanEdit, while OwnFilter remains an int.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

public sealed class GetListRightOnTypicalProcessOutputDto
{
    [Column("_ID_ACTOR")]
    public int ElementId { get; set; }
    
    [Column("_ACTORNAME")]
    public string ElementName { get; set; }
    
    [Column("_TYPE")]
    public TypicalRoutesGroupRightElementTypes Type { get; set; }
    
    [Column("_IS_SYSTEM")]
    public bool IsSystem { get; set; }
    
    [Column("_RIGHT_RUN")]
    public bool CanCreateAndRun  { get; set; }
    
    [Column("_RIGHT_EDITAPLY")]
    public bool CanEdit  { get; set; }
    
    [Column("_OWN")]
    public bool IsOwnRights { get; set; }
    
    [Column("_FILTER_OWN")]
    public int OwnFilter { get; set; }
}

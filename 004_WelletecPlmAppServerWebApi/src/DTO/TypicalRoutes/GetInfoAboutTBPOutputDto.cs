/*
 * Holds one typical-process info row, bound through Column attributes; its flag columns map onto
 * bool properties, and both dates are nullable DateTime.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes;

public sealed class GetInfoAboutTBPOutputDto
{
    /// <summary>
    /// Id has no Column attribute, so nothing here names a result column for it.
    /// </summary>
    public int Id { get; set; }
    
    [Column("_ROUTENAME")]
    public string Name { get; set; }
    
    [Column("_AUTONAMED")]
    public bool IsAutoNamed { get; set; }
    
    [Column("_ACTIVE")]
    public bool CanUse { get; set; }
    
    [Column("_DATE_CREATE")]
    public DateTime? DateOfCreate { get; set; }
    
    [Column("_DATE_CHANGE")]
    public DateTime? LastChangedDate { get; set; }
    
    [Column("_LOCKED")]
    public bool IsLocked { get; set; }
    
    [Column("_LOCKED_NAME")]
    public string UserLoginWhoLocked { get; set; }
    
    [Column("_RIGHTDRV")]
    public bool IsRightDerived { get; set; }
    
    [Column("_DESCRIPTION")]
    public string Description { get; set; }
}

/*
 * Holds one route row with its id and name, its owner's login, full name and mail, the linked
 * object id and the task text.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetActiveBPOutputDto
{
    /// <remarks>Бывший параметр @ID</remarks>
    [Column("_ID_ROUTE")]
    public int Id { get; set; }
    
    [Column("_ROUTENAME")]
    public string Name { get; set; }
    
    [Column("_OWNERNAME")]
    public string OwnerLogin { get; set; }
    
    [Column("_OWNER_FULLNAME")]
    public string OwnerFullName { get; set; }
    
    [Column("_OWNER_MAIL")]
    public string OwnerMail { get; set; }
    
    /// <summary>
    /// ObjectId is nullable, so a row may carry no object id.
    /// </summary>
    [Column("_PDM_ID")]
    public int? ObjectId { get; set; }
    
    [Column("_TASK")]
    public string TaskText { get; set; }
}

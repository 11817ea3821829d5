/*
 * Holds one row for a business process auditor, giving the user's identifier, login, full name and
 * mail address, each taken from its named column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetBPAuditorsOutputDto
{
    [Column("_ID_USER")]
    public int Id { get; set; }
    
    [Column("_USERNAME")]
    public string? Login { get; set; }
    
    [Column("_FULLNAME")]
    public string? FullName { get; set; }
    
    [Column("_MAIL")]
    public string? Email { get; set; }
}

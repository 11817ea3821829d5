/*
 * Holds one auditor row: the user's id, login, full name and mail, each tagged with a column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class GetBPAuditorsOutputDto
{
    [Column("_ID_USER")]
    public int Id { get; set; }
    
    [Column("_USERNAME")]
    public string Login { get; set; }
    
    [Column("_FULLNAME")]
    public string FullName { get; set; }
    
    [Column("_MAIL")]
    public string Email { get; set; }
}

/*
 * Holds one result row, with each property bound to the column named in its Column attribute: an
 * id, a description, an error code and error text.
 */
using Welletec.Plm.Common.Mapping;


namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts.DbAdministrator;

public class CleanupBrokenLinksResult
{

    [Column("_ID")]
    public int Id { get; set; }
    [Column("_DESCRIPTION")]
    public string? Description { get; set; }
    [Column("_ERROR_CODE")]
    public int ErrorCode { get; set; }
    [Column("_ERROR")]
    public string? Error { get; set; }
}

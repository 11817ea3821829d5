/*
 * Row shape for the cleanup-broken-links result packet; each property is filled from the column
 * named in its Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DbAdministrator;

public class CleanupBrokenLinksResult
{
    [Column("_ID")] public int Id { get; set; }

    [Column("_DESCRIPTION")] public string Description { get; set; }

    [Column("_ERROR_CODE")] public int ErrorCode { get; set; }

    [Column("_ERROR")] public string Error { get; set; }
}

/*
 * Flat row for a user profile, where each Column attribute names the column its property is filled
 * from.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Profiles;

public sealed class UserProfileDao
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string? Name { get; set; }

    [Column("_IS_SYSTEM")]
    public bool IsSystem { get; set; }
}

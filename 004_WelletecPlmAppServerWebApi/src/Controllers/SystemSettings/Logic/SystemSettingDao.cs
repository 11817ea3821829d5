/*
 * One row of the settings list; each Column attribute names the source column for its property.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

public sealed class SystemSettingDao
{
    [Column("_ID")]
    public int Id { get; set; }

    [Column("_NAME")]
    public string Name { get; set; } = null!;

    [Column("_SIZE")]
    public long FileSize { get; set; }
}

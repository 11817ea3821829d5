/*
 * Response shapes for settings: the version 4 shape carries only name and size, and the version 5
 * shape adds the id.
 */
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.Controllers.SystemSettings.Logic;

public sealed class SystemSettingDto
{
    public string Name { get; set; } = null!;

    public long FileSize { get; set; }
}

public sealed class SystemSettingDto_V5
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public long FileSize { get; set; }
}

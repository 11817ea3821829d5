namespace Welletec.Plm.AppServer.WebApi.DTO.Report;

/// <summary>
/// A format a server report can be exported to.
/// </summary>
public sealed class ServerReportExportFormatDto
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public string Extension { get; set; } = null!;
}

/*
 * Client-facing template with the same five fields as ServerTemplateDao, but with no column
 * mapping attributes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class ServerTemplateDto
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public string? Description { get; set; }

    public string Type { get; set; } = null!;

    public Guid ArchiveGuid { get; set; }
}

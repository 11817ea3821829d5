/*
 * Template record filled through column attributes: id, name, optional description, type name and
 * the Guid of its archive.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class ServerTemplateDao
{
    [Column]
    public int Id { get; set; }

    [Column]
    public string Name { get; set; } = null!;

    [Column]
    public string? Description { get; set; }

    [Column]
    public string Type { get; set; } = null!;

    [Column]
    public Guid ArchiveGuid { get; set; }
}

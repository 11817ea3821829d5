/*
 * Flat record joining a template type's id, name and extension string to a single export format's
 * id, name and extension.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class ServerTemplateTypeDao
{
    [Column]
    public int Id { get; set; }

    [Column]
    public string Name { get; set; } = null!;

    [Column]
    public string? Extensions { get; set; }

    /// <summary>
    /// Tells whether this row's export format is the type's default one.
    /// </summary>
    [Column]
    public bool IsDefaultExportFormat { get; set; }

    [Column]
    public int ExportFormatId { get; set; }

    [Column]
    public string ExportFormatName { get; set; } = null!;

    [Column]
    public string? ExportFormatExtension { get; set; }
}

/*
 * Maps one export format row; its Column attributes take no column name, and Extension, unlike in
 * ServerReportExportFormatDto, may be null.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Report;

public sealed class ServerReportExportFormatDao
{
    [Column]
    public int Id { get; set; }

    [Column]
    public string Name { get; set; } = null!;

    [Column]
    public string? Extension { get; set; }
}

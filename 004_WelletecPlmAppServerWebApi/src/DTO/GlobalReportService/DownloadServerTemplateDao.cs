/*
 * Result of a template download, holding the raw file bytes and the file name, both filled through
 * column mapping.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class DownloadServerTemplateDao
{
    [Column]
    public byte[] Content { get; set; } = null!;

    [Column]
    public string FileName { get; set; } = null!;
}

/*
 * Result of report generation: the produced bytes and file name, read from the columns Content and
 * FileName.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class GenerateServerReportDao
{
    [Column("Content")]
    public byte[] Content { get; set; } = null!;

    [Column("FileName")]
    public string FileName { get; set; } = null!;
}

/*
 * Template type as returned to clients, with its extensions held as a list of strings, its export
 * formats as nested objects and one format given separately as the default.
 */
using Welletec.Plm.AppServer.WebApi.DTO.Report;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class ServerTemplateTypeDto
{
    public int Id { get; set; }

    public string Name { get; set; } = null!;

    public List<string> Extensions { get; set; } = null!;

    public ServerReportExportFormatDto DefaultExportFormat { get; set; } = null!;

    public List<ServerReportExportFormatDto> ExportFormats { get; set; } = null!;
}

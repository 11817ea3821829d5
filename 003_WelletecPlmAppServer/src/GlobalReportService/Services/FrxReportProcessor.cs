/*
 * Fills a FastReport template with JSON data and exports the prepared report into memory. Create
 * loads the template and points every JSON data source connection in the report dictionary at the
 * supplied data string. It then prepares the report and passes it to ExportReport. That method
 * either saves the prepared pages as Fpx or runs an exporter chosen by format, and it rejects
 * formats it cannot map. The Report is disposed when Create returns, after the export has been
 * written to its own MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FastReport;
using FastReport.Data.JsonConnection;
using FastReport.Export;
using FastReport.Export.Html;
using FastReport.Export.Image;
using FastReport.Export.OoXML;
using FastReport.Export.Odf;
using FastReport.Export.Pdf;
using Welletec.Plm.AppServer.Report.Models.Enum;

using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
namespace Welletec.Plm.AppServer.GlobalReportService.Services;
using Report = FastReport.Report;

public class FrxReportProcessor : BaseReportProcessor
{
    /// <summary>
    /// Maps each export format to a factory, so every call gets a new exporter instance. HTML
    /// output embeds its pictures, and Png renders pages as images. Fpx is handled separately, and
    /// any other unmapped format is rejected.
    /// </summary>
    private static readonly Dictionary<ServerReportExportFormat, Func<ExportBase>> _exporterFactories = new()
    {
        [ServerReportExportFormat.Pdf] = () => new PDFExport(),
        [ServerReportExportFormat.Html] = () => new HTMLExport { EmbedPictures = true },
        [ServerReportExportFormat.Png] = () => new ImageExport { ImageFormat = ImageExportFormat.Png },
        [ServerReportExportFormat.Docx] = () => new Word2007Export(),
        [ServerReportExportFormat.Odt] = () => new ODTExport(),
        [ServerReportExportFormat.Xlsx] = () => new Excel2007Export(),
        [ServerReportExportFormat.Ods] = () => new ODSExport(),
    };

    public override async Task<Stream> Create(Stream content, string fileName, string data, ServerReportExportFormat exportFormat)
    {
        using var report = new Report();
        report.Load(content);

        // Places the data string itself in the connection string, so the report reads its data
        // from memory.
        var jsonConnectionString = new JsonDataSourceConnectionStringBuilder
            {
                Json = data
            };

        // Only JSON connections are redirected, and connections of other types in the template
        // keep their own settings.
        var jsonConnections = report.Dictionary.Connections.OfType<JsonDataSourceConnection>();
        foreach (var connection in jsonConnections)
        {
            connection.ConnectionString = jsonConnectionString.ToString();
        }

        // A false result from Prepare becomes an exception, so nothing is exported for a report
        // that failed preparation.
        if (!report.Prepare())
        {
            throw new InvalidOperationException("Ошибка подготовки отчёта. Проверьте данные и шаблон.");
        }

        // Export runs synchronously, and Create awaits nothing.
        return ExportReport(report, exportFormat);
    }

    private static MemoryStream ExportReport(Report report, ServerReportExportFormat exportFormat)
    {
        var exportStream = new MemoryStream();

        // Fpx saves the prepared report in FastReport's prepared format without going through an
        // exporter.
        if (exportFormat == ServerReportExportFormat.Fpx)
        {
            report.SavePrepared(exportStream);
        }
        else
        {
            if (_exporterFactories.TryGetValue(exportFormat, out var exporterFactory))
            {
                report.Export(exporterFactory(), exportStream);
            }
            else
            {
                // Reached for any format other than Fpx that has no factory entry.
                throw new NotSupportedException($"Формат экспорта {exportFormat.Name} не поддерживается");
            }
        }

        // Rewinds so the caller reads the export from the start.
        exportStream.Position = 0;
        return exportStream;
    }
}

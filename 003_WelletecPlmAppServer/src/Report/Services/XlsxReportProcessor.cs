/*
 * Fills an XLSX template with JSON data and can pass the result to FileConverter for PDF or HTML
 * output. Create copies the template into a MemoryStream and opens it for editing with the Open
 * XML SDK. On each worksheet it runs the table processor before the cell processor, so cell
 * replacement sees the sheet after table handling. The edited package is written back when the
 * document is disposed; the stream is then rewound and either returned or converted.
 */
using Welletec.Plm.AppServer.GlobalReportService.Services;
using Welletec.Plm.AppServer.Report.Infrastructure;
using Welletec.Plm.AppServer.Report.Models.Enum;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using DocumentFormat.OpenXml.Packaging;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Report.Services
{
    public class XlsxReportProcessor : BaseReportProcessor
    {
        private readonly XlsxTableProcessor _xlsxTableProcessor;
        private readonly XlsxCellProcessor _xlsxCellProcessor;

        private readonly FileConverter _fileConverter;
        public XlsxReportProcessor(
            XlsxCellProcessor xlsxCellProcessor,
             XlsxTableProcessor xlsxTableProcessor,
             FileConverter fileConverter)
        {
            _xlsxTableProcessor = xlsxTableProcessor;
            _xlsxCellProcessor = xlsxCellProcessor;
            _fileConverter = fileConverter;
        }
        public override async Task<Stream> Create(Stream content, string fileName, string data, ServerReportExportFormat exportFormat)
        {
            try
            {
                // The copy gives the Open XML SDK a seekable, writable stream and keeps the edits
                // out of the caller's stream.
                var stream = new MemoryStream();
                await content.CopyToAsync(stream);

                using (SpreadsheetDocument spreadsheet = SpreadsheetDocument.Open(stream, true))
                {
                    // A package without a workbook part is rejected with
                    // InvalidOperationException, which the catch below wraps again.
                    var workbookPart = spreadsheet.WorkbookPart
                        ?? throw new InvalidOperationException("Недопустимый шаблон XLSX: отсутствует текст документа.");

                    foreach (var worksheetPart in workbookPart.WorksheetParts)
                    {
                        // Обрабатываем таблицы и ячейки для каждого листа
                        _xlsxTableProcessor.ReplacePlaceholdersInWorksheetTables(spreadsheet, worksheetPart, data);
                        _xlsxCellProcessor.ReplacePlaceholdersInWorksheetCells(spreadsheet, worksheetPart, data);
                    }
                }

                // Rewinding after the using block means the saved package is read from its first
                // byte, whether it is returned directly or converted.
                stream.Position = 0;

                if (exportFormat == ServerReportExportFormat.Pdf)
                    return await ConvertToPdf(stream);

                if (exportFormat == ServerReportExportFormat.Html)
                    return await ConvertToHtml(stream);
                // Any format other than Pdf and Html returns the filled XLSX stream.
                return stream;
            }
            catch (Exception ex)
            {
                // Every failure, conversion errors included, surfaces as an
                // InvalidOperationException whose message repeats the inner message and which
                // keeps the caught exception as InnerException.
                throw new InvalidOperationException($"Ошибка при создании отчета: {ex.Message}", ex);
            }
        }

        async Task<MemoryStream> ConvertToPdf(MemoryStream docxStream)
        {
            try
            {
                // Conversion errors are wrapped with the source and target formats named in the
                // message, and Create then wraps them once more.
                var pdfStream = await _fileConverter.ConvertDocumentFormatAsync(
                    docxStream,
                    ServerReportTypes.Xlsx,
                    ExportServerReportFormats.Pdf);
                pdfStream.Position = 0;
                return pdfStream;
            }
            catch (Exception ex)
            {
                throw new Exception($"Ошибка при конвертации Xlsx в Pdf: {ex.Message}", ex);
            }
        }

        async Task<MemoryStream> ConvertToHtml(MemoryStream docxStream)
		{
            try
            {
                var htmlStream = await _fileConverter.ConvertDocumentFormatAsync(
                    docxStream,
                    ServerReportTypes.Xlsx,
                    ExportServerReportFormats.Html);
                htmlStream.Position = 0;
                return htmlStream;
            }
            catch (Exception ex)
            {
                throw new Exception($"Ошибка при конвертации Xlsx в Html: {ex.Message}", ex);
            }
        }
    }
}

/*
 * Fills a text-document ODF template with report data and can convert the result to PDF or HTML.
 * Create copies the template into memory and passes it to ReplacePlaceholdersInOdt. That method
 * opens the package from a temporary file and reads content.xml. It runs the XML through
 * OdtTableProcessor and then OdtPlaceholderProcessor, and writes it back as a new entry. The
 * updated package is copied into a new MemoryStream. The filled stream is then returned as is or
 * passed through FileConverter, and every returned stream starts at position 0.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Welletec.Plm.AppServer.Report.Infrastructure;
using Welletec.Plm.AppServer.Report.Models.Enum;
using Welletec.Plm.AppServer.Report.Services;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

public class OdtReportProcessor : BaseReportProcessor
{
        private readonly OdtPlaceholderProcessor _placeholderProcessor;
        private readonly OdtTableProcessor _tableProcessor;
        private readonly FileConverter _fileConverter;

        public OdtReportProcessor(
            OdtPlaceholderProcessor placeholderProcessor, 
            OdtTableProcessor tableProcessor,
            FileConverter fileConverter)
        {
            _placeholderProcessor = placeholderProcessor;
            _tableProcessor = tableProcessor;
            _fileConverter = fileConverter;
        }

        /// <summary>
        /// Errors from any step are rethrown as an InvalidOperationException carrying the inner
        /// message. Conversion errors are already wrapped once, so they end up nested two levels
        /// deep.
        /// </summary>
        public override async Task<Stream> Create(
            Stream content,
            string fileName,
            string data,
            ServerReportExportFormat exportFormat)
        {
            try
            {
                MemoryStream stream = new ();
                // The template is buffered because the caller's stream may not support seeking.
                // The buffer is left at its end, but ReplacePlaceholdersInOdt rewinds it before
                // copying.
                await content.CopyToAsync(stream);

                // The returned stream is a different object from the buffer and sits at its end
                // after filling. It must be rewound before it is converted or returned.
                stream = await ReplacePlaceholdersInOdt(stream, data);
                stream.Position = 0;

                if ((exportFormat == ServerReportExportFormat.Pdf))
                {
                    return await ConvertToPdf(stream);
                }

                if ((exportFormat == ServerReportExportFormat.Html))
                {
                    return await ConvertToHtml(stream);
                }

                // For export formats other than Pdf and Html, the filled package is returned
                // unconverted.
                return stream;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Ошибка при создании отчета: " + ex.Message, ex);
            }
        }
        
        /// <summary>
        /// A missing content.xml raises an InvalidOperationException. The temporary file is still
        /// deleted by the finally block.
        /// </summary>
        private async Task<MemoryStream> ReplacePlaceholdersInOdt(MemoryStream odtStream, string data)
        {
            var tempPath = Path.GetTempFileName();

            try
            {
                using (var tempFile = File.Create(tempPath))
                {
                    odtStream.Position = 0;
                    await odtStream.CopyToAsync(tempFile);
                }

                // Disposal of the archive at the end of this block is what flushes the Update-mode
                // changes to the file. Reading it back must come after this block.
                using (var tempFile = new FileStream(tempPath, FileMode.Open, FileAccess.ReadWrite))
                using (var archive = new ZipArchive(tempFile, ZipArchiveMode.Update))
                {
                    var contentEntry = archive.GetEntry("content.xml") 
                                       ?? throw new InvalidOperationException("Не найден content.xml в ODT файле");
                    
                    string contentXml;
                    using (var reader = new StreamReader(contentEntry.Open(), Encoding.UTF8))
                    {
                        contentXml = await reader.ReadToEndAsync();
                    }
                    
                    // Table placeholders are replaced first. The simple placeholder pass then
                    // works on the XML as it stands after table expansion, and both passes share
                    // the same open archive.
                    contentXml = _tableProcessor.ReplaceTablePlaceholders(contentXml, data, archive);
                    contentXml = _placeholderProcessor.ReplaceSimplePlaceholders(contentXml, data, archive);
                    
                    // A new content.xml entry is created in place of the old one. The written XML
                    // therefore never mixes with leftover bytes of the previous, possibly longer,
                    // content.
                    contentEntry.Delete();
                    var newEntry = archive.CreateEntry("content.xml", CompressionLevel.Optimal);
                    using (var writer = new StreamWriter(newEntry.Open(), Encoding.UTF8))
                    {
                        await writer.WriteAsync(contentXml);
                    }
                }

                // The package is read into memory so the temporary file can be removed before the
                // stream is handed back.
                var resultStream = new MemoryStream();
                using (var tempFile = new FileStream(tempPath, FileMode.Open, FileAccess.Read))
                {
                    await tempFile.CopyToAsync(resultStream);
                }

                return resultStream;
            }
            finally
            {
                // The existence check keeps cleanup from throwing if the file is already gone.
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
        }
        
        /// <summary>
        /// Conversion errors are rethrown as InvalidOperationException with the inner message
        /// appended. The resulting stream is rewound before it is returned.
        /// </summary>
        private async Task<MemoryStream> ConvertToPdf(MemoryStream odtStream)
        {
            try
            {
                var pdfStream = await _fileConverter.ConvertDocumentFormatAsync(
                    odtStream,
                    ServerReportTypes.Odt,
                    ExportServerReportFormats.Pdf);

                pdfStream.Position = 0;
                return pdfStream;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(
                    $"Ошибка при конвертации Odt в PDF: " + ex.Message, ex);
            }
        }
        
        /// <summary>
        /// Unlike the PDF path, a failure here is wrapped in a plain Exception before Create wraps
        /// it once more.
        /// </summary>
        private async Task<MemoryStream> ConvertToHtml(MemoryStream odtStream)
        {
            try
            {
                var htmlStream = await _fileConverter.ConvertDocumentFormatAsync(
                    odtStream,
                    ServerReportTypes.Odt,
                    ExportServerReportFormats.Html);

                htmlStream.Position = 0;
                return htmlStream;
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка при конвертации Odt в Html: " + ex.Message, ex);
            }
        }
}

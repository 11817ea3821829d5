/*
 * Fills a spreadsheet-style ODF template with report data and can convert the result to PDF or
 * HTML. Create copies the template into memory and hands it to ReplacePlaceholdersInOdt. That
 * method unpacks the package through a temporary file, rewrites content.xml through
 * OdsPlaceholderProcessor, and reads the updated package back into a new MemoryStream. The filled
 * stream then either goes to FileConverter or is returned unchanged. Each returned stream is
 * positioned at 0.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Welletec.Plm.AppServer.Report.Infrastructure;
using Welletec.Plm.AppServer.Report.Models.Enum;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.GlobalReportService.Services;

public class OdsReportProcessor : BaseReportProcessor
{
    private readonly OdsPlaceholderProcessor _placeholderProcessor;
    private readonly FileConverter _fileConverter;

    public OdsReportProcessor(OdsPlaceholderProcessor placeholderProcessor, FileConverter fileConverter)
    {
        _placeholderProcessor = placeholderProcessor;
        _fileConverter = fileConverter;
    }

    /// <summary>
    /// Any failure is wrapped in an InvalidOperationException whose message is prefixed with the
    /// inner message. A conversion failure is therefore wrapped twice.
    /// </summary>
    public override async Task<Stream> Create(
        Stream content,
        string fileName,
        string data,
        ServerReportExportFormat exportFormat)
    {
        try
        {
            MemoryStream stream = new MemoryStream();
            // Copying first means the caller's stream only has to be readable. It does not have to
            // be seekable.
            await content.CopyToAsync(stream);

            // The in-memory copy is replaced by the stream that ReplacePlaceholdersInOdt returns.
            // That stream is left at its end after being filled, so it is rewound here before it
            // is converted or returned.
            stream = await ReplacePlaceholdersInOdt(stream, data);
            stream.Position = 0;

            if (exportFormat == ServerReportExportFormat.Pdf)
            {
                return await ConvertToPdf(stream);
            }

            if (exportFormat == ServerReportExportFormat.Html)
            {
                return await ConvertToHtml(stream);
            }

            // Any format other than Pdf or Html gets the filled ODF package itself.
            return stream;
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException("Ошибка при создании отчета: " + ex.Message, ex);
        }
    }
    
    /// <summary>
    /// Round-trips the package through a temporary file. The result is a new stream, and the input
    /// stream's position is moved to 0 then to its end.
    /// </summary>
    private async Task<MemoryStream> ReplacePlaceholdersInOdt(MemoryStream odtStream, string data)
    {
        // The finally block removes this file even when the archive is missing content.xml or a
        // write fails.
        string tempPath = Path.GetTempFileName();

        try
        {
            using (FileStream tempFile = File.Create(tempPath))
            {
                odtStream.Position = 0;
                await odtStream.CopyToAsync(tempFile);
            }

            // The ZipArchive must be disposed before the file is read again. In Update mode,
            // changed entries are only written to the file on disposal.
            using (FileStream tempFile = new FileStream(tempPath, FileMode.Open))
            using (ZipArchive archive = new ZipArchive(tempFile, ZipArchiveMode.Update))
            {
                ZipArchiveEntry? contentEntry = archive.GetEntry("content.xml")
                                                ?? throw new InvalidOperationException("Не найден content.xml в ODS файле");
                
                string contentXml;
                using (StreamReader reader = new StreamReader(contentEntry.Open(), Encoding.UTF8))
                {
                    contentXml = await reader.ReadToEndAsync();
                }

                // The processor also receives the open archive, so it can touch entries other than
                // content.xml.
                contentXml = _placeholderProcessor.ReplaceSimplePlaceholders(contentXml, data, archive);

                // The old entry is deleted and a fresh one created. Rewriting the old entry's
                // stream in place could leave trailing bytes when the new XML is shorter.
                contentEntry.Delete();
                ZipArchiveEntry newEntry = archive.CreateEntry("content.xml", CompressionLevel.Optimal);
                using (StreamWriter writer = new StreamWriter(newEntry.Open(), Encoding.UTF8))
                {
                    await writer.WriteAsync(contentXml);
                }
            }

            // The file is reopened read-only and copied to memory so it can be deleted before
            // returning.
            MemoryStream resultStream = new MemoryStream();
            using (FileStream tempFile = new FileStream(tempPath, FileMode.Open, FileAccess.Read))
            {
                await tempFile.CopyToAsync(resultStream);
            }

            return resultStream;
        }
        finally
        {
            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }
        }
    }
    
    /// <summary>
    /// The spreadsheet is passed to the converter with the ServerReportTypes.Odt source type. Any
    /// converter error becomes an InvalidOperationException.
    /// </summary>
    private async Task<MemoryStream> ConvertToPdf(MemoryStream odsStream)
    {
        try
        {
            MemoryStream pdfStream = await _fileConverter.ConvertDocumentFormatAsync(
                odsStream,
                ServerReportTypes.Odt,
                ExportServerReportFormats.Pdf);

            // The stream is rewound so the caller reads the converted document from its start.
            pdfStream.Position = 0;
            return pdfStream;
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException(
                $"Ошибка при конвертации Ods в PDF: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// On failure this wraps the error in a plain Exception rather than an
    /// InvalidOperationException. Create still wraps it again.
    /// </summary>
    private async Task<MemoryStream> ConvertToHtml(MemoryStream odsStream)
    {
        try
        {
            MemoryStream htmlStream = await _fileConverter.ConvertDocumentFormatAsync(
                odsStream,
                ServerReportTypes.Odt,
                ExportServerReportFormats.Html);

            htmlStream.Position = 0;
            return htmlStream;
        }
        catch (Exception ex)
        {
            throw new Exception("Ошибка при конвертации Ods в Html: " + ex.Message, ex);
        }
    }
    
}

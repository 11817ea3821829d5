/*
 * Fills a DOCX template with report data and returns it as DOCX, PDF or HTML. Create copies the
 * incoming template into a writable MemoryStream and opens it as an editable Word package. It
 * hands the same open document and data string first to the paragraph processor and then to the
 * table processor, then saves the main part. After the package closes, the buffer is rewound and,
 * for Pdf or Html, passed through FileConverter. Any failure is rethrown as
 * InvalidOperationException wrapping the original, and a non-null content stream is closed whether
 * Create succeeds or fails.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Welletec.Plm.AppServer.Report.Models;
using Welletec.Plm.AppServer.Report.Models.Enum;
using Welletec.Plm.AppServer.Report.Services;
using Welletec.Plm.AppServer.Report.Infrastructure;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
namespace Welletec.Plm.AppServer.GlobalReportService.Services
{
   public class DocxReportProcessor : BaseReportProcessor
   {
        /// <summary>
        /// Fills placeholders in body paragraphs. Create calls it before the table processor, and
        /// both act on the same open package.
        /// </summary>
        private readonly DocxParagraphProcessor _wordParagraphProcessor;
        private readonly DocxTableProcessor _wordTableProcessor;
        /// <summary>
        /// Used only by the Pdf and Html branches.
        /// </summary>
        private readonly FileConverter _fileConverter;

        public DocxReportProcessor(
            DocxParagraphProcessor wordParagraphProcessor,
            DocxTableProcessor wordTableProcessor,
            FileConverter fileConverter)
        {
            _wordParagraphProcessor = wordParagraphProcessor;
            _wordTableProcessor = wordTableProcessor;
            _fileConverter = fileConverter;
        }

        public override async Task<Stream> Create(Stream content, string fileName, string data, ServerReportExportFormat exportFormat)
        {
            try
            {
                // WordprocessingDocument.Open in edit mode needs a readable, writable and seekable
                // stream, so the template is copied here. This buffer is not disposed because it,
                // or the conversion of it, is returned to the caller.
                MemoryStream docxStream = new MemoryStream();

                // Copies from the template's current position, so a stream already read to its end
                // gives an empty buffer and Open then fails into the catch below.
                await content.CopyToAsync(docxStream);

                // Disposing the package writes the saved parts back into docxStream, so rewinding
                // and converting must come after this block.
                using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(docxStream, true))
                {
                    // Throws before any replacement runs when the package lacks a main part,
                    // document or body.
                    Body docBody = wordDocument.MainDocumentPart?.Document?.Body
                    ?? throw new InvalidOperationException("Недопустимый шаблон DOCX: отсутствует текст документа");

                    // Both processors receive the raw data string and change the document in
                    // place, with paragraphs handled before tables.
                    _wordParagraphProcessor.ReplacePlaceholdersInDocumentParagraphs(wordDocument, data);
                    _wordTableProcessor.ReplacePlaceholdersInDocumentTables(wordDocument, data);

                    // Pushes the edited document tree into the main part so the changes are kept
                    // when the package is disposed.
                    wordDocument.MainDocumentPart.Document.Save();
                }

                // Rewinds so that the converter or the caller reads from the first byte.
                docxStream.Position = 0;

                if (exportFormat == ServerReportExportFormat.Pdf)
                {
                    return await ConvertToPdf(docxStream);
                }
                if (exportFormat == ServerReportExportFormat.Html)
                {
                    return await ConvertToHtml(docxStream);
                }

                // Docx, and every format other than Pdf and Html, returns the filled DOCX
                // unchanged.
                return docxStream;
            }
            catch (Exception ex)
            {
                // Conversion errors reach this catch already wrapped by the helpers, so every
                // failure ends as InvalidOperationException with the inner message prefixed and
                // the original kept as InnerException.
                throw new InvalidOperationException($"Ошибка при создании отчета: {ex.Message}", ex);
            }
            finally
            {
                // Runs on success and on failure alike, so the caller's stream cannot be reused
                // after Create.
                if (content != null)
                {
                    content.Close();
                    content.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends the rewound DOCX buffer to FileConverter with Docx as the source and Pdf as the
        /// target, and rewinds the result so it is read from the start.
        /// </summary>
        private async Task<MemoryStream> ConvertToPdf(MemoryStream docxStream)
        {
            try
            {
                var pdfStream = await _fileConverter.ConvertDocumentFormatAsync(
                    docxStream,
                    ServerReportTypes.Docx,
                    ExportServerReportFormats.Pdf);
                pdfStream.Position = 0;
                return pdfStream;
            }
            catch (Exception ex)
            {
                throw new Exception($"Ошибка при конвертации Docx в Pdf: {ex.Message}", ex);
            }
        }
        /// <summary>
        /// Works like ConvertToPdf, with Html as the target format.
        /// </summary>
        private async Task<MemoryStream> ConvertToHtml(MemoryStream docxStream)
        {
            try
            {
                var htmlStream = await _fileConverter.ConvertDocumentFormatAsync(
                    docxStream,
                    ServerReportTypes.Docx,
                    ExportServerReportFormats.Html);
                htmlStream.Position = 0;
                return htmlStream;
            }
            catch (Exception ex)
            {
                throw new Exception($"Ошибка при конвертации Docx в Html: {ex.Message}", ex);
            }
        }
   }
}

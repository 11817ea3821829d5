/*
 * Builds a minimal Word template and a minimal Excel template in memory with the Open XML SDK.
 * Each is passed, with the same JSON, to the processor that the program's IReportProcessorFactory
 * gives for its template type, and the produced document is read back. The data has one scalar and
 * a two-item array. A filled result therefore shows one substituted placeholder and one row per
 * item, while the marker row is either gone or left empty.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Welletec.Plm.Tests.AppServerSoap;

/// <summary>
/// The program's report processors (IReportProcessorFactory) fill .docx and .xlsx templates from JSON: a {{path}}
/// placeholder takes the value, a {{table:path}} row repeats the row below it once per array item.
/// </summary>
public sealed class ReportProcessorTests : IClassFixture<AppServerFactory>
{
   /// <summary>
   /// Two items, so the repeated row must appear twice, as Bolt then Nut.
   /// </summary>
   private const string Data = """{"name":"Shaft","items":[{"title":"Bolt"},{"title":"Nut"}]}""";
   private readonly IReportProcessorFactory _processors;

   /// <summary>
   /// The processors come from the shared AppServerFactory fixture's container, so both tests run
   /// against the program's own registration.
   /// </summary>
   public ReportProcessorTests(AppServerFactory factory) => _processors = factory.Services.GetRequiredService<IReportProcessorFactory>();

   /// <summary>
   /// A one-cell row holding the text in a single run, so no placeholder is split across runs.
   /// </summary>
   private static W.TableRow Row(string text) => new(new W.TableCell(new W.Paragraph(new W.Run(new W.Text(text)))));

   [Fact]
   public async Task Docx_PlaceholdersAndTableRows_AreFilled()
   {
      var template = new MemoryStream();
      // The using block closes the package, which writes its parts into the stream before the
      // stream is rewound and read.
      using (var doc = WordprocessingDocument.Create(template, WordprocessingDocumentType.Document))
         doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
            new W.Paragraph(new W.Run(new W.Text("Object {{name}}") { Space = SpaceProcessingModeValues.Preserve })),
            new W.Table(Row("{{table:items}}"), Row("{{title}}"))));
      // Rewound so the processor reads the package from its start; the same applies to the Excel
      // template.
      template.Position = 0;

      var report = await _processors.CreateProcessor(ServerTemplateType.Word).Value.Create(template, "t.docx", Data, ServerReportExportFormat.Docx);

      using var result = WordprocessingDocument.Open(report, false);
      var body = result.MainDocumentPart.Document.Body;
      Assert.Equal("Object Shaft", body.Elements<W.Paragraph>().First().InnerText);
      // Empty rows are dropped before the comparison, so the marker row may either vanish or be
      // left blank.
      Assert.Equal(new[] { "Bolt", "Nut" }, body.Descendants<W.TableRow>().Select(r => r.InnerText).Where(t => t != "").ToArray());
   }

   [Fact]
   public async Task Xlsx_PlaceholdersAndTableRows_AreFilled()
   {
      var template = new MemoryStream();
      using (var doc = SpreadsheetDocument.Create(template, SpreadsheetDocumentType.Workbook))
      {
         var workbook = doc.AddWorkbookPart();
         workbook.Workbook = new S.Workbook(new S.Sheets());
         // The three texts fill the shared string table, and cell A(i+1) refers to string i. Row 1
         // holds the name placeholder, row 2 the marker and row 3 the item row.
         var texts = new[] { "Object {{name}}", "{{table:items}}", "{{title}}" };
         workbook.AddNewPart<SharedStringTablePart>().SharedStringTable =
            new S.SharedStringTable(texts.Select(t => new S.SharedStringItem(new S.Text(t))));
         var sheet = workbook.AddNewPart<WorksheetPart>();
         sheet.Worksheet = new S.Worksheet(new S.SheetData(texts.Select((_, i) => new S.Row(new S.Cell
         {
            CellReference = $"A{i + 1}", DataType = S.CellValues.SharedString, CellValue = new S.CellValue(i)
         }) { RowIndex = (uint)i + 1 })));
         // The rows a {{table:path}} row repeats lie in an Excel table.
         var table = sheet.AddNewPart<TableDefinitionPart>();
         // A one-column table spans A2:A3, covering the marker and the item row.
         table.Table = new S.Table(new S.TableColumns(new S.TableColumn { Id = 1, Name = "C" }) { Count = 1 })
            { Id = 1, Name = "T", DisplayName = "T", Reference = "A2:A3" };
         // TableParts links the table part to the worksheet through its relationship id.
         sheet.Worksheet.Append(new S.TableParts(new S.TablePart { Id = sheet.GetIdOfPart(table) }) { Count = 1 });
         workbook.Workbook.Sheets.Append(new S.Sheet { Id = workbook.GetIdOfPart(sheet), SheetId = 1, Name = "S" });
      }
      template.Position = 0;

      var report = await _processors.CreateProcessor(ServerTemplateType.Excel).Value.Create(template, "t.xlsx", Data, ServerReportExportFormat.Xlsx);

      using var result = SpreadsheetDocument.Open(report, false);
      // Cells are read through the shared string table, so each cell value must be an index into
      // it, and int.Parse relies on that.
      var strings = result.WorkbookPart.SharedStringTablePart.SharedStringTable.Elements<S.SharedStringItem>().Select(i => i.InnerText).ToArray();
      var cells = result.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<S.Cell>()
         .Select(c => strings[int.Parse(c.CellValue.Text)]).Where(t => t != "").ToArray();
      Assert.Equal(new[] { "Object Shaft", "Bolt", "Nut" }, cells);
   }
}

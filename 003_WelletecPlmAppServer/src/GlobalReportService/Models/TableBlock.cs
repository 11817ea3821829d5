/*
 * Holds a table block's original text with header, template and data rows, empty by default.
 */
namespace Welletec.Plm.AppServer.GlobalReportService.Models;

public class TableBlock
{
    public string OriginalText { get; set; } = string.Empty;
    public string HeaderRow { get; set; } = string.Empty;
    public string TemplateRow { get; set; } = string.Empty;
    public string DataRow { get; set; } = string.Empty;
}

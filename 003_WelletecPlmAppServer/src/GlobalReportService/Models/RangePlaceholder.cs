/*
 * Holds a range placeholder's path, its header, template and separator row content, and its
 * bounds.
 */
namespace Welletec.Plm.AppServer.GlobalReportService.Models;
public class RangePlaceholder
{
    public string Path { get; set; }
    public string HeaderRowContent { get; set; }
    public string TemplateRowContent { get; set; }
    public string SeparatorRowContent { get; set; }
    public int StartIndex { get; set; }
    public int EndIndex { get; set; }
}

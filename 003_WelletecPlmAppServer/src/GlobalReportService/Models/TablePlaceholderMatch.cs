/*
 * Records a table placeholder's name, full matched text and position.
 */
namespace Welletec.Plm.AppServer.GlobalReportService.Models;

public class TablePlaceholderMatch
{

    public string TableName { get; set; } = string.Empty;

    public string FullMatch { get; set; } = string.Empty;

    public int Position { get; set; }
}

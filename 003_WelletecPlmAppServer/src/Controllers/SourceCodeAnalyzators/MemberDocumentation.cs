/*
 * Holds one member's documentation text; every part defaults to empty, so missing sections read as
 * "" rather than null.
 */
namespace Welletec.Plm.AppServer.Controllers.SourceCodeAnalyzators;

public class MemberDocumentation
{
    public string Summary { get; set; } = "";
    public string Remarks { get; set; } = "";
    public Dictionary<string, string> Parameters { get; set; } = new();
    public string Returns { get; set; } = "";
}

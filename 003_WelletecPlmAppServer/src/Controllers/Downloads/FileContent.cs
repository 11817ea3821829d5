/*
 * Names one document file for the V2 checks and zip download.
 */
namespace Welletec.Plm.AppServer.Controllers.Downloads;

public class FileContent
{
    public int DocumentId { get; set; }
    public string FileDirectory { get; set; }
    public string FileName { get; set; }
}

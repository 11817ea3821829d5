/*
 * Describes one file or directory inside an archive folder: its path, its size as text, and its
 * creation and modification times.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ArchiveComponentDto
{
    public string Name { get; set; }

    public string Path { get; set; }

    public bool IsDirectory { get; set; }

    public string Size { get; set; }

    public DateTime CreatedDateTime { get; set; }

    public DateTime LastModifiedDateTime { get; set; }
}

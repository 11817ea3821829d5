/*
 * Holds one archive entry, either a file or a directory, together with the Guid of the folder it
 * belongs to; every property carries a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ArchiveComponentDao
{
    [Column]
    public Guid FolderGuid { get; set; }

    [Column]
    public string? Name { get; set; }

    [Column]
    public string? Path { get; set; }

    [Column]
    public bool IsDirectory { get; set; }

    [Column]
    public string? Size { get; set; }

    [Column]
    public DateTime CreatedDateTime { get; set; }

    [Column]
    public DateTime LastModifiedDateTime { get; set; }
}

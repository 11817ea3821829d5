/*
 * Describes an archive folder and its components, and flattens both into ArchiveComponentDao rows
 * that all carry the folder's Guid.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class ArchiveFolderDto
{
    public Guid FolderGuid { get; set; }
    
    public string Size { get; set; }
    
    public DateTime CreatedDateTime { get; set; }
    
    public DateTime LastModifiedDateTime { get; set; }

    public List<ArchiveComponentDto> Components { get; set; }

    /// <summary>
    /// The folder itself becomes the first row: a directory named by its Guid, at path "/", with
    /// the folder's own size and times. One row per component follows, in order, so three
    /// components give four rows. Components must not be null, because Select is called on it.
    /// </summary>
    public IReadOnlyList<ArchiveComponentDao> ConvertToComponentDaos() =>
    [
        new()
        {
            FolderGuid = FolderGuid,
            Name = FolderGuid.ToString(),
            Path = "/",
            IsDirectory = true,
            Size = Size,
            CreatedDateTime = CreatedDateTime,
            LastModifiedDateTime = LastModifiedDateTime
        }, ..Components.Select(c => new ArchiveComponentDao
        {
            FolderGuid = FolderGuid,
            Name = c.Name,
            Path = c.Path,
            IsDirectory = c.IsDirectory,
            Size = c.Size,
            CreatedDateTime = c.CreatedDateTime,
            LastModifiedDateTime = c.LastModifiedDateTime
        })
    ];
}

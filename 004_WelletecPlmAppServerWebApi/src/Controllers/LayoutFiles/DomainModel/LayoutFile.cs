/*
 * Holds one layout file row read through column mappings: its key, source file name and system and
 * active flags, with all properties set only inside the class.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.Controllers.LayoutFiles.DomainModel;

public class LayoutFile
{
    public const string KeyPrefix = "WebClient.Layout";
    
    [Column("_ID")]
    public int Id { get; private set; }
    [Column("_KEY")]
    public string Key { get; private set; }
    [Column("_SOURCE_FILE_NAME")]
    public string SourceFileName { get; private set; }
    [Column("_IS_SYSTEM")]
    public bool IsSystem { get; private set; }
    [Column("_IS_ACTIVE")]
    public bool IsActive { get; private set; }

    /// <summary>
    /// Path.GetExtension gives only the last extension, so a name saved by publishing as
    /// "Main.json.txt" yields ".txt".
    /// </summary>
    public string GetLayoutFileExtension()
    {
        return Path.GetExtension(SourceFileName);
    }
}

/*
 * File metadata contract that exposes only the file's ObjectType.
 */
namespace Welletec.Plm.FileArchiveService.Models.Files
{
    public interface IFileMetadata
    {
        ObjectType Type { get; }
    }
}

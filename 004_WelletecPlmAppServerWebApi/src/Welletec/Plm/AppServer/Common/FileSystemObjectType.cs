/*
 * Names the kinds of file system entry; Unknown comes first, so it is the default.
 */
namespace Welletec.Plm.AppServer.Common
{
    public enum FileSystemObjectType
    {
        Unknown,
        Directory,
        File
    }
}

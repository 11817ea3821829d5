/*
 * Lists the outcomes a file archive checkup can report for a stored object; None is the enum's
 * default value.
 */
namespace AppServer.Contracts.DbAdministrator
{
    public enum FileArchiveCheckupStatus
    {
        None,
        ObjectNotFoundOnStorage,
        ObjectNotRegistered,
        ObjectMetadataMismatch,
        ObjectMetadataSynchronized,
        MetadataCheckupError,
        MissingMetadata,
        InvalidMetadataFormat,
    }
}

/*
 * Upload payload of checksum, byte size and data as a string, with no data-contract attributes.
 */
namespace AppServer.Contracts.DTO.Files
{
    public class UploadFileRequest
    {
        public string Checksum { get; set; }
        public long Size { get; set; }
        public string UploadData { get; set; }
    }
}

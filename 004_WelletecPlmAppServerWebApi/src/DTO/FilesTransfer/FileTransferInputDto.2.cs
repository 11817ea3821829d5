/*
 * Settings for moving a file from a source version to a destination version: the two version ids,
 * the destination address and database, a session id or login and password for the destination,
 * and an object state for each side.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.FilesTransfer
{
    public class FileTransferInputDto
    {
        public int SourceVersionId { get; set; }
        public int DestinationVersionId { get; set; }
        public string DestinationAddress { get; set; }
        public string DestinationDatabase { get; set; }
        public string DestinationWebLoodsmanSessionId { get; set; }
        public string DestinationLogin { get; set; }
        public string DestinationPassword { get; set; }
        public string SourceObjectState { get; set; }
        public string DestinationObjectState { get; set; }
    }
}

/*
 * Output pairing a document id with a collection of GetInfoAboutVersionMode7OutputDto file rows.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetInfoAboutVersionsMode7OutputDto
    {
        public int DocumentId { get; set; }

        public IEnumerable<GetInfoAboutVersionMode7OutputDto> FileInfoCollection { get; set; }
    }
}

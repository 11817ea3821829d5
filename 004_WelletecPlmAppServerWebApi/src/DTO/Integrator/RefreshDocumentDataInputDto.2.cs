/*
 * Input for refreshing a document's data: version and document ids, link type, file name and full
 * path, the file bytes and an int mode.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integrator
{
    public class RefreshDocumentDataInputDto
    {
        public int IdVersion { get; set; }
        public int IdDocument { get; set; }
        public string LinkType { get; set; }
        public string FileName { get; set; }
        public string FullFilePath { get; set; }
        public byte[] Data { get; set; }
        public int Mode { get; set; }
    }
}

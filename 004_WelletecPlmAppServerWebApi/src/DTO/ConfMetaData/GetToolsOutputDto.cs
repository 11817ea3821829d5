/*
 * Pairs a document id with a document string, each tied to a mapped column name.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class GetToolsOutputDto
    {
        [Welletec.Plm.Common.Mapping.Column("_ID_DOCUMENT")]
        public int DocumentId { get; set; }
        [Welletec.Plm.Common.Mapping.Column("_DOCUMENT")]
        public string Document { get; set; }
    }
}

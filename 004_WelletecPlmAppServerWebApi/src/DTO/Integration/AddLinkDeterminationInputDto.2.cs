/*
 * Input pairing a relation link type id with a document id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddLinkDeterminationInputDto
    {
        public int RelationLinkTypesId { get; set; }
        public int DocumentId { get; set; }
    }
}

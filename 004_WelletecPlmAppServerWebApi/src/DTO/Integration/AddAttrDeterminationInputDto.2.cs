/*
 * Input pairing a relation-type attribute id with a document id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class AddAttrDeterminationInputDto
    {
        public int RelationTypeAttributeId { get; set; }
        public int DocumentId { get; set; }
    }
}

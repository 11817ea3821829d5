/*
 * Input for removal, holding the same two ids as the add input.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelAttrDeterminationInputDto
    {
        public int RelationTypeAttributeId { get; set; }
        public int DocumentId { get; set; }
    }
}

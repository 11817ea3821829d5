/*
 * Input for removal, holding the same two ids as the add input.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelLinkDeterminationInputDto
    {
        public int RelationLinkTypesId { get; set; }
        public int DocumentId { get; set; }
    }
}

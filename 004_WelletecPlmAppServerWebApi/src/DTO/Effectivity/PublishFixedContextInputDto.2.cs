/*
 * Pairs a fixed context id with the name to publish it under.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class PublishFixedContextInputDto
    {
        public int FixedContextId { get; set; }
        public string Name { get; set; }
    }
}

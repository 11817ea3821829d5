/*
 * Input naming a fixed context by id together with a name string.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    public class PublishFixedContextInputDto
    {
        public int FixedContextId { get; set; }

        public string Name { get; set; }
    }
}

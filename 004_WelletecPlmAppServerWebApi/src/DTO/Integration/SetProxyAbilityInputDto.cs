/*
 * Request setting the create, open and read flags of the proxy given by ProxyId.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class SetProxyAbilityInputDto
    {
        public int ProxyId { get; set; }

        public bool CanCreateFiles { get; set; }

        public bool CanOpenFiles { get; set; }

        public bool CanReadFiles { get; set; }
    }
}

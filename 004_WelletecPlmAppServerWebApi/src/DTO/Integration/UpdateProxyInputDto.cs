/*
 * Request to replace a proxy's name, module name, condition group id and content, with the proxy
 * chosen by Id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class UpdateProxyInputDto
    {
        public int Id { get; set; }

        public string ProxyName { get; set; }

        public string ModuleName { get; set; }

        public int ConditionGroupId { get; set; }

        public byte[] Content { get; set; }
    }
}

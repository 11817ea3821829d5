/*
 * Request to create a proxy from a name, a module name, a condition group id and content bytes.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class NewProxyInputDto
    {
        public string ProxyName { get; set; }

        public string ModuleName { get; set; }

        public int ConditionGroupId { get; set; }

        public byte[] Content { get; set; }
    }
}

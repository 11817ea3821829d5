/*
 * Input holding only the id of the proxy to delete.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Integration
{
    public class DelProxyInputDto
    {
        public int Id { get; set; }
    }
}

/*
 * Holds one link id, which stays at 0 when a caller omits it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class DeleteLinkInputDto
    {
        public int LinkId { get; set; }
    }
}

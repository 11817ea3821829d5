/*
 * Adds an integer Mode, default zero, to the inherited link request.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksWithModeInputDto : GetLinksInputDto
    {
        public int Mode { get; set; }
    }
}

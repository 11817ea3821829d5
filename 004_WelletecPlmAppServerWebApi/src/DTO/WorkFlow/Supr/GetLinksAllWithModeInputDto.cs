/*
 * Adds an integer Mode to the link request, inheriting TaskIdList, Direction, Full and AttrList.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksAllWithModeInputDto : GetLinksAllInputDto
    {
        public int Mode { get; set; }
    }
}

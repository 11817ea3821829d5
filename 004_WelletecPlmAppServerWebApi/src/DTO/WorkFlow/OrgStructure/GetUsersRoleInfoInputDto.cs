/*
 * Carries the user ids to look up; UserIds is null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.OrgStructure
{
    public class GetUsersRoleInfoInputDto
    {
        public int[] UserIds { get; set; }
    }
}

/*
 * Input naming a role, a transition id and an int allow value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetRightsOnStateTransitionInputDto
    {
        public string RoleName { get; set; }
        public int TransitionId { get; set; }
        public int Allow { get; set; }
    }
}

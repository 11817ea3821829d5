/*
 * Input with a role name, a transition id and an integer Allow value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetRightsOnStateTransitionInputDto
    {
        public string RoleName { get; set; } = null!;
        public int TransitionId { get; set; }
        public int Allow { get; set; }
    }
}

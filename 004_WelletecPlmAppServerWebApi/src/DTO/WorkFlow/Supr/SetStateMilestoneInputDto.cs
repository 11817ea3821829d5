/*
 * Carries IdTask and TaskState as ints with a Comment and a TaskReference, and has no duration
 * field.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetStateMilestoneInputDto
    {
        public int IdTask { get; set; }
        public int TaskState { get; set; }
        public string Comment { get; set; }
        public int TaskReference { get; set; }
    }
}

/*
 * Carries a user id, a state array declared non-nullable and an attribute array that may be null;
 * the subclass adds one int Mode.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetCheckingTasksInputDto
    {
        public int UserId { get; set; }
        public int[] StateList { get; set; }
        public string[]? AttrList { get; set; }
    }
    
    public class GetCheckingTasksWithModeInputDto : GetCheckingTasksInputDto
    {
        public int Mode { get; set; }
    }
}

/*
 * Like the checking-task input minus the state list: a user id, a nullable attribute array and, in
 * the subclass, an int Mode.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetCompletedTasksInputDto
    {
        public int UserId { get; set; }
        public string[]? AttrList { get; set; }
    }
    
    public class GetCompletedTasksWithModeInputDto : GetCompletedTasksInputDto
    {
        public int Mode { get; set; }
    }
}

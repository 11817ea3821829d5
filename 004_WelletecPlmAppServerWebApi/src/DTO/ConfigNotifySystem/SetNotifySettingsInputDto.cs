/*
 * Input turning notification on or off for each of four roles: initiators, executors, subscribers
 * and reviewers.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

public class SetNotifySettingsInputDto
{
    public bool NotifyInitiators { get; set; }
    
    public bool NotifyExecutors { get; set; }
    
    public bool NotifySubscribers { get; set; }
    
    public bool NotifyReviewers { get; set; }
}

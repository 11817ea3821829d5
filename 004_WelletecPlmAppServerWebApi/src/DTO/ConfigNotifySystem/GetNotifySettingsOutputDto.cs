/*
 * Notification setting as returned: the integer code with its group and event names, and whether
 * initiators, executors, subscribers and reviewers get notified.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

public class GetNotifySettingsOutputDto
{
    public int Code { get; set; }
    
    public string GroupName { get; set; }
    
    public string EventName { get; set; }
    
    public bool InitiatorsBeNotified { get; set; }
    
    public bool ExecutorsBeNotified { get; set; }
    
    public bool SubscribersBeNotified { get; set; }
    
    public bool ReviewersBeNotified { get; set; }
}

/*
 * Input with four role switches for one user's ignore entry, matching the flags read back.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

public class SetIgnoreNotifyUserInputDto
{
    public bool AppointAsInitiator { get; set; }
    
    public bool AppointAsExecutor { get; set; }
    
    public bool AppointAsSubscriber { get; set; }
    
    public bool AppointAsReviewer { get; set; }
}

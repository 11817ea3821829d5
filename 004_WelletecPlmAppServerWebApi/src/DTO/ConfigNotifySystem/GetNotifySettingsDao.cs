/*
 * Raw notification setting row keyed by an integer code, with one bool per role; it lacks the
 * group and event names that GetNotifySettingsOutputDto also carries.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

public class GetNotifySettingsDao
{
    [Column("_CODE")]
    public int Code { get; set; }
    
    [Column("_INITIATOR")]
    public bool InitiatorsBeNotified { get; set; }
    
    [Column("_EXECUTOR")]
    public bool ExecutorsBeNotified { get; set; }
    
    [Column("_SUBSCRIBER")]
    public bool SubscribersBeNotified { get; set; }
    
    [Column("_CHECKER")]
    public bool ReviewersBeNotified { get; set; }
}

/*
 * Row for one user in the notification ignore list: id, login from _NAME, full name and a
 * UserStatuses status, plus integer flags per role; IsReviewer comes from the _CHECKER column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigNotifySystem;

public class GetIgnoreNotifyUsersOutputDto
{
    [Column("_ID")]
    public int Id { get; set; }
    
    [Column("_NAME")]
    public string Login { get; set; }
    
    [Column("_FULLNAME")]
    public string FullName { get; set; }
    
    [Column("_STATUS")]
    public UserStatuses Status { get; set; }
    
    [Column("_INITIATOR")]
    public int IsInitiator { get; set; }
    
    [Column("_EXECUTOR")]
    public int IsExecutor { get; set; }
    
    [Column("_SUBSCRIBER")]
    public int IsSubscriber { get; set; }
    
    [Column("_CHECKER")]
    public int IsReviewer { get; set; }
}

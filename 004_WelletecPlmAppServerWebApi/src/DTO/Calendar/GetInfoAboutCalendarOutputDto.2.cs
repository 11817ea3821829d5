/*
 * Calendar settings row: the _WEEKTABLE column is read into the WorkingDaysOfTheWeek enum, while
 * UseBase and UserId stay plain ints.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public class GetInfoAboutCalendarOutputDto         
{         
    [Column("_WEEKTABLE")]     
    public WorkingDaysOfTheWeek WeekTable { get; set; } 
         
    [Column("_USE_BASE")]     
    public int UseBase { get; set; } 
         
    [Column("_USER_ID")]     
    public int UserId { get; set; }         
}

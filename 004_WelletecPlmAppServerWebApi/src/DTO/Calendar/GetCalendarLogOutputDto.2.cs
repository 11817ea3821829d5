/*
 * Calendar log row holding a date, the user's id, user name and full name, and a description, each
 * filled from the column named in its Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public class GetCalendarLogOutputDto         
{         
    [Column("_DATE")]     
    public DateTime Date { get; set; } 
         
    [Column("_USER_ID")]     
    public int UserId { get; set; } 
         
    [Column("_USERNAME")]     
    public string? UserName { get; set; } 
         
    [Column("_USERFULLNAME")]     
    public string? UserFullName { get; set; } 
         
    [Column("_DESCRIPTION")]     
    public string? Description { get; set; }         
}

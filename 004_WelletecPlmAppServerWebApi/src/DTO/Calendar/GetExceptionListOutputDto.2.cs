/*
 * Calendar exception row whose date arrives split into Day, Month and Year ints rather than one
 * DateTime. IsWorking and IsOwn also come from their columns as ints.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public class GetExceptionListOutputDto         
{         
    [Column("_EXCEPTION_ID")]     
    public int ExceptionId { get; set; } 
         
    [Column("_DAY")]     
    public int Day { get; set; } 
         
    [Column("_MONTH")]     
    public int Month { get; set; } 
         
    [Column("_YEAR")]     
    public int Year { get; set; } 
         
    [Column("_IS_WORKING")]     
    public int IsWorking { get; set; } 
         
    [Column("_IS_OWN")]     
    public int IsOwn { get; set; }         
}

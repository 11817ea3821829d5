/*
 * Input for a new calendar exception: the date as separate day, month and year integers, plus a
 * working flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public sealed class CreateExceptionDayInputDto
{
    public int ExceptionDay { get; set; }
    
    public int ExceptionMonth { get; set; }

    public int ExceptionYear { get; set; }
    
    public bool ExceptionDayIsWorking { get; set; }
}

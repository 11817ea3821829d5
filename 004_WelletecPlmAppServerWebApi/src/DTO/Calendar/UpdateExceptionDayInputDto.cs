/*
 * Input for changing an existing exception day's working flag and year.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Calendar;

public sealed class UpdateExceptionDayInputDto
{
    public bool ExceptionDayIsWorking { get; set; }
    
    public int ExceptionYear { get; set; }
}

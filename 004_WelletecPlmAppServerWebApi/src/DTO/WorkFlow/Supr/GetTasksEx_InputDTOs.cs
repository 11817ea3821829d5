/*
 * Carries the filter parameters for a task query, plus a subclass that adds an int Mode and
 * inherits every filter unchanged.
 */
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr;

public class GetTasksExInputDto
{
    public int UserId { get; set; }
    public int UserAspect { get; set; }
    public int[] StateList { get; set; }
    public int RangeParam { get; set; }
    public DateTime? RangeStart { get; set; }
    public DateTime? RangeEnd { get; set; }
    public string[] AttrList { get; set; }
}

public class GetTasksExWithModeInputDto : GetTasksExInputDto
{
    public int Mode { get; set; }
}

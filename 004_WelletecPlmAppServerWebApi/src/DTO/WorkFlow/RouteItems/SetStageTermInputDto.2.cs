/*
 * Carries the term of a stage to set: a time limit, a planned end date, a time constraint and a
 * start-point type, all nullable so each may be left unset.
 */
using System;
using Welletec.Plm.AppServer.WebApi.Enums.Workflow;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.RouteItems;

public class SetStageTermInputDto
{
    public int? TimeLimit { get; set; }
    public DateTime? PlanEnd { get; set; }
    public int? TimeConstraint { get; set; }
    //Необходим для отметки чекбокса начала
    public LimitPointTypes? FromBpStrat { get; set; }
}

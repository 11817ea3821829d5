/*
 * Route event data for creating a route; base name, object, route name and typical route id may
 * each be null.
 */
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class CreateRouteEventParameter : BaseRouteEventParameter
{
    public string? BaseName { get; init; }

    public int? ObjectId { get; init; }

    public string? RouteName { get; init; }

    public int? TypicalRouteId { get; init; }
}

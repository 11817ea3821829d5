/*
 * Route event data naming the object being detached from a route.
 */
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class DeAttachDocumentRouteEventParameter : BaseRouteEventParameter
{
    public int ObjectId { get; init; }
}

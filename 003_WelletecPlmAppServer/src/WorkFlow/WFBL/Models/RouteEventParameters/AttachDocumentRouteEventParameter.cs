/*
 * Route event data naming an attached object and, optionally, its parent object.
 */
namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

public class AttachDocumentRouteEventParameter : BaseRouteEventParameter
{
    public int ObjectId { get; init; }

    public int? ParentObjectId { get; init; }
}

/*
 * Base for route event data; System.Text.Json picks the concrete subclass from a "kind" property.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.RouteEventParameters;

/// <summary>
/// Each JsonDerivedType maps a discriminator string to a subclass; these strings form the
/// serialized format, and a new subclass needs its own line to round-trip through the base type.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "kind")]
[JsonDerivedType(typeof(CreateRouteEventParameter), typeDiscriminator: "create")]
[JsonDerivedType(typeof(ChangeStateRouteEventParameter), typeDiscriminator: "changeState")]
[JsonDerivedType(typeof(AttachDocumentRouteEventParameter), typeDiscriminator: "attachDocument")]
[JsonDerivedType(typeof(DeAttachDocumentRouteEventParameter), typeDiscriminator: "deAttachDocument")]
[JsonDerivedType(typeof(AttachToStageRouteEvenParameter), typeDiscriminator: "attachToStage")]
[JsonDerivedType(typeof(DeAttachFromStageRouteEventParameter), typeDiscriminator: "deAttachFromStage")]
public class BaseRouteEventParameter
{
    /// <summary>
    /// Required, so every event object must state its handler code when created.
    /// </summary>
    public required WorkflowRouteHandlerCodes RouteEventCode { get; init; }
}

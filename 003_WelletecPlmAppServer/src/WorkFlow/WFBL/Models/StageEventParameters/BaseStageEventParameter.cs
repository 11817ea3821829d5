/*
 * Base for stage event data; System.Text.Json reads and writes a "kind" property to choose the
 * concrete subclass.
 */
using System.Text.Json.Serialization;
using Welletec.Plm.AppServer.WorkFlow.WFBL.Enums;
using AppServer.Contracts.Enums.Workflow;

namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Models.StageEventParameters;

/// <summary>
/// These discriminators belong to this hierarchy alone, so "changeState" here does not clash with
/// the route one. A new subclass needs its own line to round-trip through the base type.
/// </summary>
[JsonPolymorphic(TypeDiscriminatorPropertyName = "kind")]
[JsonDerivedType(typeof(ChangeStateStageEventParameter), typeDiscriminator: "changeState")]
[JsonDerivedType(typeof(AttachDocumentSageEventParameter), typeDiscriminator: "attachObject")]
[JsonDerivedType(typeof(SetExecutorStageEventParameter), typeDiscriminator: "setExecutor")]
[JsonDerivedType(typeof(DeAttachDocumentStageEventParameter), typeDiscriminator: "deAttachObject")]
[JsonDerivedType(typeof(RejectAndRollbackStageEventParameter), typeDiscriminator: "rejectRollBack")]
[JsonDerivedType(typeof(AttachProcessStageEventParameter), typeDiscriminator: "attachProcess")]
[JsonDerivedType(typeof(DeAttachRouteStageEventParameter), typeDiscriminator: "deAttachProcess")]
[JsonDerivedType(typeof(SetDecisionStageEventParameter), typeDiscriminator: "setDecision")]
public class BaseStageEventParameter
{
    /// <summary>
    /// Required, so each stage event must carry its handler code.
    /// </summary>
    public required WorkflowStageHandlerCodes StageEvenCode { get; init; }
}

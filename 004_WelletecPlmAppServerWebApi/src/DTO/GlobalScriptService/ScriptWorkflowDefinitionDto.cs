/*
 * Pairs a workflow id with a workflow definition id; both are declared non-null but have no real
 * default.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptWorkflowDefinitionDto
    {
        public string WorkflowId { get; set; } = null!;
        public string WorkflowDefinitionId { get; set; } = null!;
    }
}

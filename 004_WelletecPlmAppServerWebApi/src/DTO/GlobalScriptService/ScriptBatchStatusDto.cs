/*
 * Identifies a script batch by its GUID only.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptBatchStatusDto
    {
        public Guid Id { get; set; }
    }
}

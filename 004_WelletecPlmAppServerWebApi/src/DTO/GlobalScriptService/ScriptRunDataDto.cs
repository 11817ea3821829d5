/*
 * One command with optional arguments, serialized as camel-case JSON inside pre-build command
 * lists.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptRunDataDto
    {
        public string Command { get; set; }

        public string? Arguments { get; set; }
    }
}

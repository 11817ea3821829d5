/*
 * Optional per-script execution settings; a nullable member that is null means no value was given.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptExecutionConfigDto
    {
        public ScriptRunDataDto? ScriptRunData { get; set; }

        /// <summary>
        /// Starts empty, so ConvertToDao serializes it as "[]" unless it is set to null.
        /// </summary>
        public List<ScriptRunDataDto> PreBuildCommands { get; set; } = [];

        public ScriptBuildTypes? ScriptBuildType { get; set; }

        public bool? IsInjectiveLib { get; set; }
    }
}

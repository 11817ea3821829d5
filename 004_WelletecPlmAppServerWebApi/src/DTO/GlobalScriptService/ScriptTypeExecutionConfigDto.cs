/*
 * Execution settings of a script type: the main run data, build type, injective-lib flag and
 * pre-build commands.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptTypeExecutionConfigDto
    {
        /// <summary>
        /// Has no default, yet both converters read its Command and Arguments directly.
        /// </summary>
        public ScriptRunDataDto ScriptRunData { get; set; }

        public ScriptBuildTypes ScriptBuildType { get; set; }

        /// <summary>
        /// Starts empty, so it serializes to [] when no commands are given.
        /// </summary>
        public List<ScriptRunDataDto> PreBuildCommands { get; set; } = new List<ScriptRunDataDto>();

        public bool IsInjectiveLib { get; set; }
    }
}

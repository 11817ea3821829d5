/*
 * Client-facing script type that ConvertToDao_V5 flattens into ScriptTypeDao_V5 the same way
 * ScriptTypeDto.ConvertToDao does, and that also carries IsVisual and a list of work areas. The
 * nested config and encoding are spread into fields, enums are cast to int, and the pre-build
 * commands become JSON.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptTypeDto_V5
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Extension { get; set; }
        public ScriptTypeExecutionConfigDto ScriptExecutionConfig { get; set; }
        public ScriptEncodingDto ScriptEncoding { get; set; }
        public bool IsVisual { get; set; }
        /// <summary>
        /// Starts as an empty list, so the join during conversion sees null only if null is
        /// assigned.
        /// </summary>
        public List<ScriptWorkAreas> ScriptWorkAreas { get; set; } = new List<ScriptWorkAreas>();

        /// <summary>
        /// ScriptExecutionConfig, its ScriptRunData and ScriptEncoding must all be set, because
        /// each is dereferenced without a check.
        /// </summary>
        public ScriptTypeDao_V5 ConvertToDao_V5()
        {
            // Work areas are joined as integers with commas and no spaces: values 2 and 5 give
            // "2,5", and an empty list gives an empty string.
            return new ScriptTypeDao_V5()
            {
                Id = Id,
                Name = Name,
                Description = Description,
                Extension = Extension,
                ExecuteCommand = ScriptExecutionConfig.ScriptRunData.Command,
                ExecuteArguments = ScriptExecutionConfig.ScriptRunData.Arguments,
                PreBuildCommands = JsonSerializer.Serialize(ScriptExecutionConfig.PreBuildCommands, _jsonOptions),
                ScriptBuildType = (int)ScriptExecutionConfig.ScriptBuildType,
                IsInjectiveLib = ScriptExecutionConfig.IsInjectiveLib,
                ScriptEncodingId = ScriptEncoding.Id,
                ScriptEncodingName = ScriptEncoding.Name,
                IsVisual = IsVisual,
                ScriptWorkAreas = string.Join(',', ScriptWorkAreas.Select(x => (int)x))
            };
        }

        /// <summary>
        /// Same settings as in ScriptTypeDto: compact camelCase JSON with non-ASCII characters left
        /// unescaped.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = false,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
    }
}

/*
 * Client-facing script type. ConvertToDao flattens it into a ScriptTypeDao for storage: the run
 * command and arguments and the encoding id and name become separate fields, the build type and
 * work area are cast to int, and the pre-build command list is stored as JSON text.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Extension { get; set; }
        public ScriptTypeExecutionConfigDto ScriptExecutionConfig { get; set; }
        public ScriptEncodingDto ScriptEncoding { get; set; }
        public ScriptWorkAreas ScriptWorkArea { get; set; }

        /// <summary>
        /// ScriptExecutionConfig, its ScriptRunData and ScriptEncoding are dereferenced without
        /// checks, so all three must be set before calling, or a NullReferenceException is thrown.
        /// </summary>
        public ScriptTypeDao ConvertToDao()
        {
            // PreBuildCommands is serialized with _jsonOptions, so an empty list is stored as [].
            return new ScriptTypeDao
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
                ScriptWorkArea = (int)ScriptWorkArea
            };
        }

        private static readonly JsonSerializerOptions _jsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = false,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };
    }
}

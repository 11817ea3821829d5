/*
 * Script transfer object that nests its type, encoding and execution config; ConvertToDao flattens
 * it into a ScriptDao row. Type settings are copied into the Type-prefixed columns without null
 * checks, while the script's own config and encoding go through null-conditional reads so that
 * absent values become nulls. Command lists are turned into JSON text with one shared set of
 * serializer options.
 */
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public ScriptTypeDto Type { get; set; }

        public Guid FolderGuid { get; set; }

        public string ExecuteFilePath { get; set; }

        public ScriptEncodingDto? ScriptEncoding { get; set; }

        // НАСТРОЙКИ ВЫПОЛНЕНИЯ СКРИПТА
        public ScriptExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public bool PreBuildSucceeded { get; set; }

        public ScriptDao ConvertToDao()
        {
            // Type, its ScriptExecutionConfig, that config's ScriptRunData and Type.ScriptEncoding
            // are read without null checks, so each must be set before this is called.
            ScriptDao scriptDao = new()
            {
                Id = Id,
                Name = Name,
                Description = Description,
                TypeId = Type.Id,
                TypeName = Type.Name,
                TypeDescription = Type.Description,
                TypeExtension = Type.Extension,
                TypeExecuteCommand = Type.ScriptExecutionConfig.ScriptRunData.Command,
                TypeExecuteArguments = Type.ScriptExecutionConfig.ScriptRunData.Arguments,
                TypePreBuildCommands = JsonSerializer.Serialize(Type.ScriptExecutionConfig.PreBuildCommands, _jsonOptions),
                TypeScriptBuildType = (int)Type.ScriptExecutionConfig.ScriptBuildType,
                TypeIsInjectiveLib = Type.ScriptExecutionConfig.IsInjectiveLib,
                TypeScriptEncodingId = Type.ScriptEncoding.Id,
                TypeScriptEncodingName = Type.ScriptEncoding.Name,
                TypeScriptWorkArea = (int)Type.ScriptWorkArea,
                FolderGuid = FolderGuid,
                ExecuteFilePath = ExecuteFilePath,
            };

            // A missing config and a config without ScriptRunData both give a null command and
            // null arguments.
            scriptDao.ExecuteCommand = ScriptExecutionConfig?.ScriptRunData?.Command;
            scriptDao.ExecuteArguments = ScriptExecutionConfig?.ScriptRunData?.Arguments;
            // With a config, a single command with Command "python" and no Arguments serializes to
            // [{"command":"python","arguments":null}].
            scriptDao.PreBuildCommands = ScriptExecutionConfig == null ? null : JsonSerializer.Serialize(ScriptExecutionConfig.PreBuildCommands, _jsonOptions);
            // Null without a config or when the config leaves ScriptBuildType unset.
            scriptDao.ScriptBuildType = ScriptExecutionConfig == null ? null : (int?)ScriptExecutionConfig.ScriptBuildType;
            scriptDao.IsInjectiveLib = ScriptExecutionConfig?.IsInjectiveLib;
            scriptDao.ScriptEncodingId = ScriptEncoding?.Id;
            scriptDao.ScriptEncodingName = ScriptEncoding?.Name;
            scriptDao.PreBuildSucceeded = PreBuildSucceeded;

            return scriptDao;
        }

        /// <summary>
        /// Shared across calls: camel-case names, no indentation, and relaxed escaping that leaves
        /// non-ASCII text and characters such as &lt; unescaped.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = false,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
    }
}

/*
 * V5 script transfer object that, beyond ScriptDto, carries a workflow definition and the script's
 * work area, while its type holds a list of work areas and a visual flag. ConvertToDao_V5 flattens
 * it into a ScriptDao_V5 row: type settings are read without null checks, the script-level config,
 * encoding and workflow through null-conditional reads, and command lists become camel-case JSON.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptDto_V5
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string? Description { get; set; }

        public ScriptTypeDto_V5 Type { get; set; }

        public Guid FolderGuid { get; set; }

        public string ExecuteFilePath { get; set; }

        public ScriptEncodingDto? ScriptEncoding { get; set; }

        // НАСТРОЙКИ ВЫПОЛНЕНИЯ СКРИПТА
        public ScriptExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public bool PreBuildSucceeded { get; set; }

        public ScriptWorkflowDefinitionDto? WorkflowDefinition { get; set; }

        public ScriptWorkAreas WorkArea { get; set; }

        public ScriptDao_V5 ConvertToDao_V5()
        {
            // Type, Type.ScriptExecutionConfig with its ScriptRunData, and Type.ScriptEncoding are
            // read without null checks, so each must be set before conversion.
            ScriptDao_V5 scriptDao_V5 = new()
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
                TypeIsVisual = Type.IsVisual
            };
            // Joins the integer values of the type's work areas with commas: areas with values 1
            // and 3 give "1,3", an empty list gives an empty string, and a null list makes Select
            // throw ArgumentNullException.
            scriptDao_V5.TypeScriptWorkAreas = String.Join(',', this.Type.ScriptWorkAreas.Select(x => (int)x));
            scriptDao_V5.FolderGuid = FolderGuid;
            scriptDao_V5.ExecuteFilePath = ExecuteFilePath;
            scriptDao_V5.ExecuteCommand = ScriptExecutionConfig?.ScriptRunData?.Command;
            scriptDao_V5.ExecuteArguments = ScriptExecutionConfig?.ScriptRunData?.Arguments;
            // Serializes even an empty list, which gives "[]", as long as the config itself
            // exists.
            scriptDao_V5.PreBuildCommands = ScriptExecutionConfig == null ? null : JsonSerializer.Serialize(ScriptExecutionConfig.PreBuildCommands, _jsonOptions);
            // Null without a config or when the config leaves ScriptBuildType unset.
            scriptDao_V5.ScriptBuildType = ScriptExecutionConfig == null ? null : (int?)ScriptExecutionConfig.ScriptBuildType;
            scriptDao_V5.IsInjectiveLib = ScriptExecutionConfig?.IsInjectiveLib;
            scriptDao_V5.ScriptEncodingId = ScriptEncoding?.Id;
            scriptDao_V5.ScriptEncodingName = ScriptEncoding?.Name;
            scriptDao_V5.PreBuildSucceeded = PreBuildSucceeded;
            // Without a workflow definition both workflow columns stay null.
            scriptDao_V5.WorkflowId = WorkflowDefinition?.WorkflowId;
            scriptDao_V5.WorkflowDefinitionId = WorkflowDefinition?.WorkflowDefinitionId;
            // Stored as the enum's integer value; an unset WorkArea gives 0.
            scriptDao_V5.WorkArea = (int)WorkArea;
            return scriptDao_V5;
        }

        /// <summary>
        /// Same options as in ScriptDto: camel case, compact output and relaxed escaping.
        /// </summary>
        private static readonly JsonSerializerOptions _jsonOptions = new()
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = false,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
    }
}

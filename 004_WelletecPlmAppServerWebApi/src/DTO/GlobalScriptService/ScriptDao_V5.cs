/*
 * Flat row form of a V5 script, as filled by ScriptDto_V5.ConvertToDao_V5; beyond the ScriptDao
 * columns it stores the type's visual flag, the type's work areas as one text column, the workflow
 * ids and the script's own work area.
 */
using Welletec.Plm.Common.Mapping;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptDao_V5
    {
        [Column]
        public int Id { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public string? Description { get; set; }

        [Column]
        public int TypeId { get; set; }

        [Column]
        public string TypeName { get; set; }

        [Column]
        public string? TypeDescription { get; set; }

        [Column]
        public string TypeExtension { get; set; }

        [Column]
        public string TypeExecuteCommand { get; set; }

        [Column]
        public string? TypeExecuteArguments { get; set; }

        [Column]
        public string? TypePreBuildCommands { get; set; }

        [Column]
        public int TypeScriptBuildType { get; set; }

        [Column]
        public bool TypeIsInjectiveLib { get; set; }

        [Column]
        public int TypeScriptEncodingId { get; set; }

        [Column]
        public string TypeScriptEncodingName { get; set; }

        [Column]
        public bool TypeIsVisual { get; set; }

        /// <summary>
        /// Comma-separated integer values of the type's work areas, for example "1,3" for two
        /// areas, or empty text when there are none.
        /// </summary>
        [Column]
        public string TypeScriptWorkAreas { get; set; }

        [Column]
        public Guid FolderGuid { get; set; }

        [Column]
        public string ExecuteFilePath { get; set; }

        [Column]
        public int? ScriptEncodingId { get; set; }

        [Column]
        public string? ScriptEncodingName { get; set; }

        // НАСТРОЙКИ ВЫПОЛНЕНИЯ СКРИПТА
        [Column]
        public string? ExecuteCommand { get; set; }

        [Column]
        public string? ExecuteArguments { get; set; }

        /// <summary>
        /// JSON text, or null when the script has no execution config, as in ScriptDao.
        /// </summary>
        [Column]
        public string? PreBuildCommands { get; set; }

        [Column]
        public int? ScriptBuildType { get; set; }

        [Column]
        public bool? IsInjectiveLib { get; set; }

        [Column]
        public bool PreBuildSucceeded { get; set; }

        /// <summary>
        /// Both workflow columns are null when the script has no workflow definition.
        /// </summary>
        [Column]
        public string? WorkflowId { get; set; }

        [Column]
        public string? WorkflowDefinitionId { get; set; }

        /// <summary>
        /// Integer value of the script's own ScriptWorkAreas enum.
        /// </summary>
        [Column]
        public int WorkArea { get; set; }
    }
}

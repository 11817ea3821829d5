/*
 * Flat row form of a script, as filled by ScriptDto.ConvertToDao: the Type-prefixed columns repeat
 * the script type's settings, and the unprefixed execution columns hold the script's own settings.
 */
using Welletec.Plm.Common.Mapping;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class ScriptDao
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

        /// <summary>
        /// JSON text of the type's pre-build command list, written in camel case by
        /// ScriptDto.ConvertToDao.
        /// </summary>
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

        /// <summary>
        /// A single work area stored as an integer; ScriptDao_V5 keeps comma-separated text
        /// instead.
        /// </summary>
        [Column]
        public int TypeScriptWorkArea { get; set; }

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
        /// Null when the script has no execution config of its own; otherwise a JSON array, for
        /// example [] for an empty list.
        /// </summary>
        [Column]
        public string? PreBuildCommands { get; set; }

        /// <summary>
        /// Nullable, unlike TypeScriptBuildType, so a script without its own setting leaves it
        /// null.
        /// </summary>
        [Column]
        public int? ScriptBuildType { get; set; }

        [Column]
        public bool? IsInjectiveLib { get; set; }

        [Column]
        public bool PreBuildSucceeded { get; set; }
    }
}

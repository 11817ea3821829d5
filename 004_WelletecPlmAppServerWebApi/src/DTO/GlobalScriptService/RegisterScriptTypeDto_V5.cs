/*
 * Script type registration that accepts a list of work areas instead of a single one, plus an
 * IsVisual flag.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RegisterScriptTypeDto_V5
    {
        public string Name { get; set; }

        public string? Description { get; set; }

        public string Extension { get; set; }

        public ScriptTypeExecutionConfigDto? ScriptExecutionConfig { get; set; }

        public int? ScriptEncodingId { get; set; }

        /// <summary>
        /// Has no initializer, so an omitted list stays null.
        /// </summary>
        public List<ScriptWorkAreas> ScriptWorkAreas { get; set; }

        public bool IsVisual { get; set; }
    }
}

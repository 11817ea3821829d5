/*
 * Describes one interactive prompt tied to a batch GUID and an interaction GUID, naming the script
 * and callback database along with the prompt kind, message, button texts and input limits.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class InteractiveScriptRequestDto
    {
        public Guid BatchGuid { get; set; }

        public Guid InteractionGuid { get; set; }

        public string CallbackDatabaseName { get; set; } = string.Empty;

        public int ScriptId { get; set; }

        public string? ScriptDescription { get; set; }

        public string ScriptName { get; set; } = string.Empty;

        public string? Title { get; set; }

        public string Kind { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        public string? DefaultValue { get; set; }

        public string? SubmitText { get; set; }

        public string? CancelText { get; set; }

        /// <summary>
        /// Min, Max and Step are nullable, so a bound that is not given stays null instead of
        /// becoming zero.
        /// </summary>
        public decimal? Min { get; set; }

        public decimal? Max { get; set; }

        public decimal? Step { get; set; }

        public int? TimeoutSeconds { get; set; }

        /// <summary>
        /// Both lists start empty, so a request without options or default values holds an empty
        /// list, not null.
        /// </summary>
        public List<string> Options { get; set; } = [];

        public List<string> DefaultValues { get; set; } = [];

    }
}

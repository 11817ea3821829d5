/*
 * Answer as the client sends it: a callback address, a status defaulting to "answered", a value
 * and an optional error message.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class InteractiveScriptAnswerInputDto
    {
        public string CallbackServerAddress { get; set; } = string.Empty;

        public string Status { get; set; } = "answered";

        public string? Value { get; set; }

        public string? ErrorMessage { get; set; }
    }
}

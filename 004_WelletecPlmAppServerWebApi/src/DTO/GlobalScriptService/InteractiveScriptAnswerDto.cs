/*
 * Answer to an interactive script prompt, extended with the user login and callback target; Status
 * starts as "answered" and the non-nullable strings start empty rather than null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class InteractiveScriptAnswerDto
    {
        public string UserLogin { get; set; } = string.Empty;

        public string Status { get; set; } = "answered";

        public string? Value { get; set; }

        public string? ErrorMessage { get; set; }

        public string CallbackDatabaseName { get; set; } = string.Empty;

        public string CallbackServerAddress { get; set; } = string.Empty;
    }
}

/*
 * Connection and user settings for one script run; every member is nullable except IsExclusiveRun,
 * which defaults to true when the caller omits it.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RunScriptDto
    {
        public string? ServerAddress { get; set; }

        public Guid? SessionGuid { get; set; }

        public string? DatabaseName { get; set; }

        public string? UserLogin { get; set; }

        public string? UserPassword { get; set; }

        public string? UserData { get; set; }

        public bool IsExclusiveRun { get; set; } = true;

        public int? RunScriptTimeOut { get; set; }
    }
}

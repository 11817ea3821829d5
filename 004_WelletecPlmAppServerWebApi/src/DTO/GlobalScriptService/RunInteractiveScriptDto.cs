/*
 * Interactive run request in which every field is nullable, combining optional batch data, the
 * callback target, the user login and the run settings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class RunInteractiveScriptDto
    {
        public CreateBatchDto? CreateBatchData { get; set; }

        public string? CallbackServerAddress { get; set; }

        public string? CallbackDatabaseName { get; set; }

        public string? UserLogin { get; set; }

        public RunScriptDto? RunScriptData { get; set; }
    }
}

/*
 * Carries only the new path of the script's file to execute.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService
{
    public sealed class UpdateScriptMainFilePathDto
    {
        public string NewExecuteFilePath { get; set; } = null!;
    }
}

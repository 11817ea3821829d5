/*
 * Carries a process exit code; any int passes, and an omitted one is 0.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SetBPExitCodeInputDto
{
    public int ExitCode { get; set; }
}

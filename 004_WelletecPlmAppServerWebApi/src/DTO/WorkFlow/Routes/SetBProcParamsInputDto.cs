/*
 * Carries task text and an optional XML route scheme that may be null.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Routes;

public sealed class SetBProcParamsInputDto
{
    public string TaskText { get; set; }

    public string? XmlRouteScheme { get; set; }
}

/*
 * Input with a single boolean for the sign settings.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigConnectionSystem;

public sealed class SetSignSettingsInputDto
{
    public bool Value { get; set; }
}

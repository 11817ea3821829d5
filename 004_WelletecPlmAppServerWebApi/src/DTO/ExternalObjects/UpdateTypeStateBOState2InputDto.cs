/*
 * Carries a class id, a state name, an old BO state that may be null, and the new BO state.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateTypeStateBOState2InputDto
{
    public int ClassId { get; set; }
    public string StateName { get; set; }
    public string? OldBoState { get; set; }
    public string NewBoState { get; set; }
}

/*
 * Input that names a class id and a state name and carries both the old and the new BoState
 * values.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ExternalObjects;

public class UpdateTypeStateBOState2InputDto
{
    public int ClassId { get; set; }
    public string StateName { get; set; }
    public string OldBoState { get; set; }
    public string NewBoState { get; set; }
}

/*
 * Input for a type's transition from PrevState to NextState, with an integer signing-role value.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData;

public class UpdStateTransitionInputDto
{
    public string TypeName { get; set; }
    
    public string PrevState { get; set; }
    
    public string NextState { get; set; }
    
    public int TransSignRole { get; set; }
}

/*
 * Input granting a short access value to a role, by name, for one combination of type, state and
 * effectivity-type id.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class SetTypeStateEffectivityAccessInputDto
{
    public int TypeId { get; set; }
    
    public int StateId { get; set; }
    
    public int EffTypeId { get; set; }
    
    public string RoleName { get; set; }
    
    public short Access { get; set; }
}

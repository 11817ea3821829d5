/*
 * Input setting both copy-on-create switches for one type and effectivity pair, as bools, unlike
 * the integer flags that are read back.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class SetTypeEffectivityCopyOptionsInputDto
{
    public int TypeId { get; set; }
    
    public int EffectivityId { get; set; }
    
    public bool CopyOnCreateVersion { get; set; }
    
    public bool CopyOnCreateCopy { get; set; }
}

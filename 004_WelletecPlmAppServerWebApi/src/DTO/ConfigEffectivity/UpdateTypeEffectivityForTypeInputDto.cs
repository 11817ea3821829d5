/*
 * Input changing the copy-on-create switch for effectivity IdEffectivity linked to type IdType.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class UpdateTypeEffectivityForTypeInputDto
{
    public int IdType { get; set; }
    
    public int IdEffectivity { get; set; }
    
    public bool OnCreateDoCopy { get; set; }
}

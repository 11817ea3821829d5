/*
 * Input unlinking effectivity IdEffectivity from type IdType; both are integer ids.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class DeleteTypeEffectivityFromTypeInputDto
{
    public int IdType { get; set; }
    
    public int IdEffectivity { get; set; }
}

/*
 * Input linking an effectivity, by IdEffectivity, to the type with IdType.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class AddTypeEffectivityToTypeInputDto
{
    public int IdType{ get; set; }
    
    public int IdEffectivity { get; set; }
}

/*
 * Input switching whether an end-product reference can be set for effectivity type IdEff.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class SetCanRefEndProductEffInputDto
{
    public int IdEff { get; set; }
    
    public bool CanSetRefEndProduct { get; set; }
}

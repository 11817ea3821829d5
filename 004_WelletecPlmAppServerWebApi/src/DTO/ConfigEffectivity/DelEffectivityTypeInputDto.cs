/*
 * Input holding the id of the effectivity type to delete.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class DelEffectivityTypeInputDto
{
    public int IdEff { get; set; }
}

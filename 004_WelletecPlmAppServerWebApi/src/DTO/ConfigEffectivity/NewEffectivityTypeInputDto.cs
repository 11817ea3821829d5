/*
 * Input holding the name for a new effectivity type.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class NewEffectivityTypeInputDto
{
    public string Name { get; set; }
}

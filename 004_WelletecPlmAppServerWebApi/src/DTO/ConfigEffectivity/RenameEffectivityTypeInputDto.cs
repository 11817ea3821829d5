/*
 * Input renaming the effectivity type with id IdEff to NewName.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfigEffectivity;

public class RenameEffectivityTypeInputDto
{
    public int IdEff { get; set; }
    
    public string NewName { get; set; }
}

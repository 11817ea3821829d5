/*
 * Input naming a new profile; Required makes model validation reject a null or empty Name.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;

public sealed class RegisterProfileDto
{
    [Required]
    public string Name { get; set; }
}

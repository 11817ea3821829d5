/*
 * Input carrying a profile's new name; Required makes model validation reject a null or empty
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions;

public sealed class UpdateProfileDataDto
{
    [Required]
    public string NewName { get; set; }
}

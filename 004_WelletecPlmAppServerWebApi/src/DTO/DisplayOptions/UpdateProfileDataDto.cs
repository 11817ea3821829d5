/*
 * Rename request. Required rejects a missing or blank NewName.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class UpdateProfileDataDto
    {
        [Required]
        public string NewName { get; set; }
    }
}

/*
 * Profile registration request. Required rejects a missing or blank Name.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class RegisterProfileDto
    {
        [Required]
        public string Name { get; set; }
    }
}

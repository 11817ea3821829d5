/*
 * Copy request. Required makes validation reject a missing or blank CopyName.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class CopyProfileDto
    {
        [Required]
        public string CopyName { get; set; }
    }
}

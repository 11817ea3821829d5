/*
 * Upload form of the meta file update. Only Content is Required, so MetaFileName may be null.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class UpdateMetaFileFromProfileByFileDto
    {
        public string MetaFileName { get; set; }

        [Required]
        public IFormFile Content { get; set; }
    }
}

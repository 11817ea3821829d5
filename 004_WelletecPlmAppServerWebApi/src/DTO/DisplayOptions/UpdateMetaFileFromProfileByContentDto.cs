/*
 * Updates a meta file from inline text. Both the name and the content are Required.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class UpdateMetaFileFromProfileByContentDto
    {
        [Required]
        public string MetaFileName { get; set; }

        [Required]
        public string Content { get; set; }
    }
}

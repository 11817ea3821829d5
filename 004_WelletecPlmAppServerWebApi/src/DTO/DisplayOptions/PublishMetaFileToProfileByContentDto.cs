/*
 * Publishes a meta file as inline text. Key, name and content are all Required, so a missing or
 * blank value fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class PublishMetaFileToProfileByContentDto
    {
        [Required]
        public string MetaFileKey { get; set; }

        [Required]
        public string MetaFileName { get; set; }

        [Required]
        public string Content { get; set; }
    }
}

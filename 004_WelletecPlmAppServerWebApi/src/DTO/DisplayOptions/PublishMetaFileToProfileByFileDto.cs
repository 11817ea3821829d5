/*
 * File-upload form of the publish request. Unlike the content form, MetaFileName has no Required
 * attribute and may arrive null.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.DisplayOptions
{
    public sealed class PublishMetaFileToProfileByFileDto
    {
        [Required]
        public string MetaFileKey { get; set; }
        public string MetaFileName { get; set; }
        [Required]
        public IFormFile Content { get; set; }
    }
}

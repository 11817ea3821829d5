/*
 * Upload form for a note attachment: the file body plus an optional name and extension.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.Note;

public class UploadNoteAttachmentInputDto
{
    /// <summary>
    /// Required makes ASP.NET Core model validation fail when the file body is missing.
    /// </summary>
    [Required]
    public IFormFile Body { get; set; }

    public string Name { get; set; }

    public string Extension { get; set; }
}

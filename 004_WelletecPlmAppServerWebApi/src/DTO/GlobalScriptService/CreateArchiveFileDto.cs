/*
 * Request to upload a file under an optional parent path; Content is marked Required, and
 * ExtractArchive defaults to true.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class CreateArchiveFileDto
{
    public string? ParentDirectoryPath { get; set; }

    [Required]
    public IFormFile Content { get; set; }

    public bool ExtractArchive { get; set; } = true;
}

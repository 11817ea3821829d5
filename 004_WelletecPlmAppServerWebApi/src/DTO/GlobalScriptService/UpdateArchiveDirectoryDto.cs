/*
 * Request uploading new content for a directory path; ExtractArchive is true unless the caller
 * sets it to false.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class UpdateArchiveDirectoryDto
{
    public IFormFile NewContent { get; set; } = null!;
    public string NewDirectoryPath { get; set; } = null!;
    public bool ExtractArchive { get; set; } = true;
}

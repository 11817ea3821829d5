/*
 * Request uploading new content for a file path; ExtractArchive is true unless the caller sets it
 * to false.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class UpdateArchiveFileDto
{
    public IFormFile NewContent { get; set; } = null!;
    public string NewFilePath { get; set; } = null!;
    public bool ExtractArchive { get; set; } = true;
}

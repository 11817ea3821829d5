/*
 * Request for a new archive directory under an optional parent path, with an uploaded file and an
 * ExtractArchive flag that defaults to true.
 */
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;

public sealed class CreateArchiveDirectoryDto
{
    public string? ParentDirectoryPath { get; set; }

    public string DirectoryName { get; set; }

    public IFormFile Content { get; set; }

    public bool ExtractArchive { get; set; } = true;
}

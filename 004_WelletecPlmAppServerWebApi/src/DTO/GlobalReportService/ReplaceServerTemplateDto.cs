/*
 * Request that replaces a template's file, name and description; the new file and name are
 * required, and the description may be null.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class ReplaceServerTemplateDto
{
    [Required]
    public IFormFile NewContent { get; set; } = null!;

    [Required]
    public string NewName { get; set; } = null!;

    public string? NewDescription { get; set; }
}

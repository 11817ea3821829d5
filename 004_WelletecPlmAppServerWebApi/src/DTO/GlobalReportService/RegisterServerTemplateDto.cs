/*
 * Upload request for a new template; validation requires the file and the name, and the
 * description may be null.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class RegisterServerTemplateDto
{
    [Required]
    public IFormFile Content { get; set; } = null!;

    [Required]
    public string Name { get; set; } = null!;

    public string? Description { get; set; }
}

/*
 * Report request that adds an uploaded file as content; validation requires both the file and the
 * script data, while the export format is optional.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class GenerateInternalServerReportFromFileDto
{
    [Required]
    public IFormFile Content { get; set; } = null!;

    /// <summary>
    /// JsonPropertyName renames it to data for System.Text.Json.
    /// </summary>
    [Required]
    [JsonPropertyName("data")]
    public string RunScriptData { get; set; } = null!;

    public ServerReportExportFormats? ExportFormat { get; set; }
}

/*
 * Request to generate a server report from script data, with an optional export format.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;

public sealed class GenerateInternalServerReportDto
{
    /// <summary>
    /// Read and written as the JSON property data by System.Text.Json, and rejected by validation
    /// when missing.
    /// </summary>
    [Required]
    [JsonPropertyName("data")]
    public string RunScriptData { get; set; } = null!;

    public ServerReportExportFormats? ExportFormat { get; set; }
}

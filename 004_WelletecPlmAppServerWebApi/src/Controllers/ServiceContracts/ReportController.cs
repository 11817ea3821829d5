/*
 * Runs a named report through IReportContract and returns its result as JSON text. The contract
 * output is converted to a DataTable, then serialized with one shared options instance that
 * indents output and relaxes escaping. The route carries the API version in the path.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Asp.Versioning;
using Microsoft.AspNetCore.Mvc;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServiceContracts;

/// <summary>
/// Методы работы с отчётами
/// </summary>
[ApiController]
[Route("api/v{version:apiVersion}/[controller]")]
[ApiVersion("2.0")]
public sealed class ReportController : ApiController
{
    readonly IReportContract _reportSystem;

    /// <summary>
    /// Конструктор контроллера
    /// </summary>
    public ReportController(IReportContract reportSystem)
    {
        // A null contract fails at construction rather than on the first request.
        _reportSystem = reportSystem ?? throw new ArgumentNullException(nameof(reportSystem));
    }

    /// <summary>
    /// P4575: Выполняет отчет, заданный параметрами
    /// </summary>
    [HttpGet("{name}")]
    public IActionResult GetReport([FromRoute] string name, [FromQuery] int[] objectIds, string options)
    {
        // objectIds binds from repeated query keys, so ?objectIds=3&objectIds=7 gives [3, 7]. The
        // route name and the options string pass to the contract unchanged.
        var tableText = _reportSystem.GetReport(name, objectIds, options).ToDataTable().ToJsonText(_jsonSerializerOptions);
        return Ok(tableText);
    }

    /// <summary>
    /// Сериалайзер
    /// </summary>
    static readonly JsonSerializerOptions _jsonSerializerOptions = new() { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
}

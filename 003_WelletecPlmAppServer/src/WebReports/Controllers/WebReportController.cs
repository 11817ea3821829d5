/*
 * Opens FastReport templates in a browser designer and saves them back through the report service
 * facade. A client first posts JSON to SetConnectionString and gets back a Guid. Get then
 * downloads the template by reportId, can bind the stored JSON as the report's only connection,
 * prepares the report and renders the designer view. Get also installs a save callback, so
 * designer saves strip connection strings, clean the file name and replace the server template.
 * Failures in Get are logged and shown through the model's Error rather than as an error status.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Welletec.Plm.AppServer.WebReports.Dtos;
using Welletec.Plm.AppServer.WebReports.Models;
using Welletec.Plm.AppServer.WebReports.Services;
using Welletec.Plm.AppServer.WebReports.Utils;
using Welletec.Plm.Common.Log;
using FastReport;
using FastReport.Data;
using FastReport.Data.JsonConnection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using System.Text;

namespace Welletec.Plm.AppServer.WebReports.Controllers;
using Report = FastReport.Report;

// Контроллер, который обрабатывает все запросы к отчету и создает отчет WebReport.
// Подробнее тут: https://fastreports.github.io/FastReport.Documentation/RazorMvc_UsingMVC_OpenReportForEdit.html,
// тут: https://developer.fast-report.com/en/tutorials/creating-and-displaying-reports/using-web-report-in-mvc-web-applications/
[Route("WebReport"), ApiExplorerSettings(IgnoreApi = true), Tags("WebReport")]
public class WebReportController : Controller
{
    /// <summary>
    /// Short-lived store of JSON connection builders, keyed by the Guid that SetConnectionString
    /// returns.
    /// </summary>
    private readonly JsonDataSourceConnectionsPool _dataSources;
    /// <summary>
    /// Lets the save callback resolve services in a fresh scope when a save arrives.
    /// </summary>
    private readonly IServiceScopeFactory _serviceScopeFactory;
    private readonly GlobalReportServiceFacade _globalReportServiceFacade;

    public WebReportController(
        GlobalReportServiceFacade globalReportServiceFacade,
        JsonDataSourceConnectionsPool dataSources,
        IServiceScopeFactory serviceScopeFactory)
    {
        _dataSources = dataSources ?? throw new ArgumentNullException(nameof(dataSources));
        _serviceScopeFactory = serviceScopeFactory ?? throw new ArgumentNullException(nameof(serviceScopeFactory));
        _globalReportServiceFacade = globalReportServiceFacade ?? throw new ArgumentNullException(nameof(globalReportServiceFacade));
    }

    /// <summary>
    /// Инициализация отчета в браузере
    /// </summary>
    /// <param name="reportId">Идентификатор отчёта</param>
    /// <param name="sourceId">Идентификатор источника данных отчета</param>
    /// <param name="reportName">Наименование отчёта</param>
    [HttpGet]
    public async Task<IActionResult> Get(
        int? reportId,
        Guid? sourceId,
        string? reportName)
    {
        // The view is rendered even when reportId is missing or loading fails; in those cases it
        // gets an empty designer or an Error text.
        WebReportModel model = new WebReportModel(); // Класс WebReportModel заполняем параметрами, которые будут передаваться в форму.
        if(reportId is not null)
        {
            // Tags every log entry written inside this block with the request parameters.
            using(Logger.LogScope(nameof(WebReportController), new ScopeParameters
            {
                { "reportId", reportId },
                { "sourceId", sourceId },
                { "reportName", reportName },
            }))
            {
                try
                {
                    (_, var result) = await _globalReportServiceFacade.DownloadServerTemplate(reportId.Value);
                    // A failed download is turned into an exception so the single catch below
                    // handles it the same way as load and prepare errors.
                    if(result.IsFailure)
                    {
                        throw new InvalidOperationException(result.Error ?? "");
                    }
                    // Item1 is the template content and Item2 is its stored name.
                    var data = (content: result.Value.Item1, name: result.Value.Item2);

                    // Задаем полный путь к шаблону отчета.
                    var sanitizedFileName = SanitizeFileName(string.IsNullOrWhiteSpace(reportName) ? data.name : reportName);
                    // A non-blank reportName overrides the stored name, and either one is cleaned:
                    // for example 'Q1 / plan' becomes 'Q1 plan.frx'.
                    model.WebReport.Report.FileName = sanitizedFileName;
                    // The callback captures reportId and this name, so later saves target the same
                    // server template.
                    model.WebReport.Designer.SaveMethodAsync = CreateSavingCallback(reportId.Value, sanitizedFileName);
                    model.WebReport.Report.Load(data.content);

                    // Without sourceId, the template keeps its own connections.
                    if(sourceId is not null)
                    {
                        // Подключаем к отчету json-соединение.
                        var connection = await GetConnection(sourceId.Value);

                        // Only the first table is renamed DATA and given image columns. A JSON
                        // source with no tables is still attached.
                        if(connection.Tables.Count > 0)
                        {
                            connection.Tables[0].Name = "DATA";

                            // The converter must be in the report script before PrepareAsync
                            // compiles expressions, because the added columns call it.
                            ReportImageUtility.EnsureImageConverterScript(model.WebReport.Report);
                            ReportImageUtility.AddImageCalculatedColumns(connection.Tables[0]);
                        }

                        // Clearing first leaves the JSON source as the report's only connection.
                        model.WebReport.Report.Dictionary.Connections.Clear();
                        model.WebReport.Report.Dictionary.Connections.Add(connection);
                    }

                    // Подготовка данных
                    bool prepareResult = await model.WebReport.Report.PrepareAsync();
                    // A false result becomes an exception so that it reaches model.Error like the
                    // other failures.
                    if(!prepareResult)
                    {
                        throw new InvalidOperationException($"Ошибка подготовки отчёта. Проверьте данные и шаблон.");
                    }
                }
                catch(Exception ex)
                {
                    // Only the message reaches the page; the full exception goes to the log.
                    model.Error = ex.Message;
                    Logger.LogException(ex);
                }
            }
        }

        return View("~/WebReports/Views/WebReport/Get.cshtml", model);
    }

    /// <summary>
    /// Установка источника данных отчета в json-формате(в виде строки или ссылки).
    /// </summary>
    [HttpPost("connection-strings")]
    public IActionResult SetConnectionString([FromBody] SetConnectionStringInputDto objectParams)
    {
        // Rejects a null or empty ConnectionString through the DTO's Required attribute.
        if(!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        // The builder is stored as is; GetConnection turns it into a connection string when a
        // report is opened.
        var jConnectionStringBuilder = new JsonDataSourceConnectionStringBuilder
        {
            Json = objectParams.ConnectionString,
            SimpleStructure = true
        };

        // Помещаем json-строку во временный список доступных подключений.
        var connectionId = _dataSources.SetConnectionBuilder(jConnectionStringBuilder);
        // The client passes this Guid to Get as sourceId. It stops resolving once the pool's
        // 30-minute cache entry expires.
        return Ok(connectionId);
    }

    private async Task<JsonDataSourceConnection> GetConnection(Guid stringBuilderId)
    {
        // Returns null for unknown or expired ids.
        var stringBuilder = _dataSources.GetConnectionBuilder(stringBuilderId);
        if(stringBuilder is null)
        {
            // Thrown inside Get's try block, so it surfaces as model.Error.
            throw new Exception($"Источник данных отчета не найден по идентификатору {stringBuilderId}");
        }
        // Each call builds a new connection and loads all of its tables from the JSON before
        // returning.
        var connection = new JsonDataSourceConnection
        {
            ConnectionString = stringBuilder.ToString(),
        };
        // подготавливаем таблицы данных
        await connection.CreateAllTablesAsync();
        return connection;
    }

    /// <summary>
    /// Формирует коллбэк для сохранения шаблона отчёта с учётом переданных параметров.
    /// </summary>
    private Func<string, string, string, CancellationToken, Task<string>> CreateSavingCallback(
        int reportId,
        string reportName)
    {
        // The designer calls this with an id, a file name, the report text and a token, and
        // receives the returned string as the save status.
        return async (string id, string filename, string report, CancellationToken cancellationToken) =>
        {
            // Cancellation is reported as a 'Canceled' result rather than as an exception.
            if(cancellationToken.IsCancellationRequested)
            {
                return "Canceled";
            }

            using var scope = Logger.LogScope(nameof(WebReportController), new ScopeParameters
            {
                { "reportId", reportId },
                { "reportName", reportName }
            });
            try
            {
                // Очищаем строки подключения, чтобы они не попали в сохраняемый шаблон.
                report = SanitizeReport(report);
                // Uses the name supplied by the designer, not reportName; a name without an
                // extension gets .frx appended.
                var sanitizedFileName = SanitizeFileName(filename);

                // The report text is wrapped as an in-memory form file, so the facade receives it
                // as an upload named reportName.
                using var reportContent = new MemoryStream(Encoding.UTF8.GetBytes(report));
                ReplaceServerTemplateDto replaceServerTemplateDto = new()
                {
                    NewName = sanitizedFileName,
                    NewContent = new FormFile(
                        baseStream: reportContent,
                        baseStreamOffset: 0,
                        length: reportContent.Length,
                        name: reportName,
                        fileName: sanitizedFileName
                    ),
                };

                // This runs during a later save, after the request that built the model has ended.
                // The facade is therefore resolved from a new scope instead of the injected field.
                using var serviceScope = _serviceScopeFactory.CreateScope();
                var globalReportServiceFacade = serviceScope.ServiceProvider.GetRequiredService<GlobalReportServiceFacade>();

                // Checked again after the preparation work, just before the upload starts.
                if(cancellationToken.IsCancellationRequested)
                {
                    return "Canceled";
                }

                (_, var result) = await globalReportServiceFacade.ReplaceServerTemplate(reportId, replaceServerTemplateDto);
                if(result.IsFailure)
                {
                    // Turns a failed replace into an exception so the catch below logs it.
                    throw new InvalidOperationException(result.Error);
                }

                return "Сохранение успешно выполнено";
            }
            catch(Exception ex)
            {
                Logger.LogException(ex);
                // The error is logged here and then rethrown with only its message, so the
                // designer sees the text without the stack.
                throw new InvalidOperationException(ex.Message);
            }
        };
    }

    /// <summary>
    /// Parses the designer's report text, blanks the string of every connection and serializes the
    /// report again. This keeps connection data, such as JSON posted to SetConnectionString, out of
    /// the saved template.
    /// </summary>
    private static string SanitizeReport(string reportString)
    {
        var report = Report.FromString(reportString);
        foreach(DataConnectionBase? datasourceConnection in report.Dictionary.Connections)
        {
            datasourceConnection.ConnectionString = "";
        }

        return report.SaveToString();
    }

    /// <summary>
    /// Blank input is returned unchanged. Otherwise each invalid file-name character becomes a
    /// space, runs of spaces collapse to one, and .frx is appended when missing: 'a//b' becomes 'a
    /// b', then 'a b', then 'a b.frx'. Which characters count as invalid depends on the platform.
    /// </summary>
    private static string SanitizeFileName(string fileName)
    {
        if(string.IsNullOrWhiteSpace(fileName))
        {
            return fileName;
        }
        var invalidChars = Path.GetInvalidFileNameChars();
        foreach(var invalidChar in invalidChars)
        {
            fileName = fileName.Replace(invalidChar, ' ');
        }
        // Splitting on spaces and dropping empty entries also trims both ends of the name.
        fileName = string.Join(" ", fileName.Split(
            new[]
            {
                ' '
            },
            StringSplitOptions.RemoveEmptyEntries));
        // Reached when every character was invalid, for example '//'; the name then comes from the
        // local time.
        if(string.IsNullOrWhiteSpace(fileName))
        {
            fileName = $"Report_{DateTime.Now:yyyyMMddHHmmss}.frx";
        }
        // The check ignores case, so 'X.FRX' is kept as it is.
        if(!fileName.EndsWith(".frx", StringComparison.OrdinalIgnoreCase))
        {
            fileName += ".frx";
        }

        return fileName;
    }
}

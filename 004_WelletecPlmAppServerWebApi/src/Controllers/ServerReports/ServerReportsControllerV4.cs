/*
 * Exposes HTTP endpoints under api/v{version}/ServerReports for registering, updating, deleting,
 * listing, inspecting and generating server reports, and each action delegates to the injected
 * ServerReportsFacade. Every facade call returns a pair of an HTTP status code and a result
 * object. The controller passes that status code through unchanged and sends either the result's
 * value or its error as the body. Where a plain action and a _V5 action share a route and verb,
 * MapToApiVersion picks one by the requested API version. Actions without MapToApiVersion answer
 * on both 4.0 and 5.0.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.Report;
using Welletec.Plm.AppServer.WebApi.DTO.ServerReports;

using Asp.Versioning;

using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.ServerReports
{
    /// <summary>
    /// Серверные отчеты
    /// </summary>
    [Microsoft.AspNetCore.Http.Tags("ServerReports")]
    [Route("api/v{version:apiVersion}/ServerReports")]
    [ApiVersion("4.0"), ApiVersion("5.0")]
    public class ServerReportsControllerV4 : ApiController
    {
        /// <summary>
        /// All report logic and status-code decisions live behind this facade; the controller keeps
        /// no other state.
        /// </summary>
        private readonly ServerReportsFacade _serverReportsFacade;

        /// <summary>
        /// The facade instance is supplied by the ASP.NET Core dependency injection container when
        /// the controller is created.
        /// </summary>
        public ServerReportsControllerV4(ServerReportsFacade serverReportsFacade)
        {
            _serverReportsFacade = serverReportsFacade;
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [Obsolete("ИспользуйRegister_V5")]
        [MapToApiVersion("4.0")]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-and-report-template")]
        public async Task<ActionResult<int>> Register([FromForm] RegisterServerReportByScriptAndReportTemplateDto item)
        {
            // The facade chooses the status code, so a success is not guaranteed to be 200. To
            // change which code a case returns, change the facade rather than this action.
            var (statusCode, result) = await _serverReportsFacade.Register(item);

            // On success the body is the facade's int value; on failure it is the error, both
            // under the same facade-supplied status code.
            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-and-report-template")]
        public async Task<ActionResult<int>> Register_V5([FromForm] RegisterServerReportByScriptAndReportTemplateDto_V5 item)
        {
            // This action has the same route and verb as the 4.0 Register above. The two
            // MapToApiVersion attributes are what keep routing unambiguous: dropping either one
            // would let a request for that version match two actions.
            var (statusCode, result) = await _serverReportsFacade.Register_V5(item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [Obsolete("ИспользуйRegister_V5")]
        [MapToApiVersion("4.0")]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-and-report-template-id")]
        public async Task<ActionResult<int>> Register([FromForm] RegisterServerReportByScriptAndReportTemplateIdDto item)
        {
            // This Register overload is chosen at compile time by the DTO type, which here
            // identifies the report template by id instead of carrying the template itself, hence
            // the extra 404 response.
            var (statusCode, result) = await _serverReportsFacade.Register(item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-and-report-template-id")]
        public async Task<ActionResult<int>> Register_V5([FromForm] RegisterServerReportByScriptAndReportTemplateIdDto_V5 item)
        {
            // This is the 5.0 counterpart of the id-based 4.0 registration on the same route,
            // delegating to the facade's _V5 overload for the _V5 DTO.
            var (statusCode, result) = await _serverReportsFacade.Register_V5(item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-id-and-report-template")]
        public async Task<ActionResult<int>> Register([FromForm] RegisterServerReportByScriptIdAndReportTemplateDto item)
        {
            // There is no MapToApiVersion here, so this single action serves this route for both
            // 4.0 and 5.0.
            var (statusCode, result) = await _serverReportsFacade.Register(item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Зарегистрировать серверный отчет
        /// </summary>
        [ProducesResponseType(typeof(int), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPost("register/by-script-id-and-report-template-id")]
        public async Task<ActionResult<int>> Register(RegisterServerReportByScriptIdAndReportTemplateIdDto item)
        {
            // Unlike the other registration actions, this parameter has no FromForm attribute. It
            // is therefore bound by the framework's default rules for complex types rather than
            // explicitly from form fields.
            var (statusCode, result) = await _serverReportsFacade.Register(item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Обновить серверный отчет
        /// </summary>
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPut("{id:int}")]
        public async Task<IActionResult> Update(int id, UpdateServerReportDto item)
        {
            // The {id:int} route constraint means a non-integer segment never reaches this action.
            // The route id and the body are passed separately, leaving the facade to relate them.
            var (statusCode, result) = await _serverReportsFacade.Update(id, item);

            // A successful update returns only the status code with an empty body; only failures
            // carry a body, namely the error.
            return result.IsSuccess ? StatusCode(statusCode) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Удалить серверный отчет
        /// </summary>
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("{id:int}")]
        public IActionResult Delete(int id)
        {
            // Deletion is synchronous: the facade returns the status and result directly, without
            // a task.
            var (statusCode, result) = _serverReportsFacade.Delete(id);

            return result.IsSuccess ? StatusCode(statusCode) : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Получить все серверные отчеты
        /// </summary>
        [ProducesResponseType(typeof(IEnumerable<ServerReportDto>), 200)]
        [HttpGet]
        public ActionResult<IEnumerable<ServerReportDto>> GetAll()
        {
            var (statusCode, result) = _serverReportsFacade.GetAll();

            // Failure returns before result.Value is read, so the conversion below only runs on a
            // successful result.
            if (result.IsFailure)
            {
                return StatusCode(statusCode, result.Error);
            }

            // Each facade item is mapped through ConvertToServerReportDto, and ToList materialises
            // the whole list before Ok serialises it.
            var reports = result.Value.Select(x => x.ConvertToServerReportDto()).ToList();

            return Ok(reports);
        }

        /// <summary>
        /// Найти серверный отчет по Id
        /// </summary>
        [ProducesResponseType(typeof(ServerReportDto), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("{id:int}")]
        public ActionResult<ServerReportDto> GetById(int id)
        {
            // A missing id is expected to come back from the facade as a failure with its own
            // status, listed as 404 in the response attributes.
            var (statusCode, result) = _serverReportsFacade.GetById(id);

            if (result.IsFailure)
            {
                return StatusCode(statusCode, result.Error);
            }

            // Only the successful value is converted; the facade's status code is not used on this
            // path, since Ok always answers 200.
            var dto = result.Value.ConvertToServerReportDto();

            return Ok(dto);
        }

        /// <summary>
        /// Получить доступные для генерации серверного отчета форматы вывода по id серверного отчета
        /// </summary>
        [ProducesResponseType(typeof(IEnumerable<ServerReportExportFormatDto>), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("{id:int}/export-formats")]
        public ActionResult<IEnumerable<ServerReportExportFormatDto>> GetExportFormatsByServerReportId(int id)
        {
            // The formats are looked up by server report id, so an unknown report surfaces as a
            // facade failure rather than an empty list.
            var (statusCode, result) = _serverReportsFacade.GetExportFormatsByServerReportId(id);

            if (result.IsFailure)
            {
                return StatusCode(statusCode, result.Error);
            }

            // Each format is mapped with ConvertToDto and materialised into a list before being
            // returned with 200.
            var exportFormatDtos = result.Value.Select(x => x.ConvertToDto()).ToList();

            return Ok(exportFormatDtos);
        }

        /// <summary>
        /// Сформировать серверный отчет
        /// </summary>
        [Obsolete("ИспользуйGenerate_V5")]
        [MapToApiVersion("4.0")]
        [ProducesResponseType(typeof(FileStreamResult), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 422)]
        [HttpPost("{id:int}/generate")]
        public async Task<IActionResult> Generate(int id, GenerateServerReportDto item)
        {
            // On success the facade's value is a tuple of the generated stream and the file name
            // to offer the client.
            var (statusCode, result) = await _serverReportsFacade.GenerateServerReport(id, item);

            if (result.IsFailure)
            {
                return StatusCode(statusCode, result.Error);
            }

            // The tuple is unpacked only after the failure check, because result.Value is not read
            // on a failed result.
            var (fileStream, fileName) = result.Value;

            // The content type is always application/octet-stream whatever the report format.
            // FileDownloadName makes the response an attachment, and FileStreamResult disposes the
            // stream once it has been written.
            return new FileStreamResult(fileStream, "application/octet-stream") { FileDownloadName = fileName };
        }

        /// <summary>
        /// Сформировать серверный отчет
        /// </summary>
        [MapToApiVersion("5.0")]
        [ProducesResponseType(typeof(FileStreamResult), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 422)]
        [HttpPost("{id:int}/generate")]
        public async Task<IActionResult> Generate_V5(int id, GenerateServerReportDto item)
        {
            // The 5.0 variant on the same route takes the same GenerateServerReportDto as 4.0 and
            // differs only in calling the facade's _V5 generation method.
            var (statusCode, result) = await _serverReportsFacade.GenerateServerReport_V5(id, item);

            if (result.IsFailure)
            {
                return StatusCode(statusCode, result.Error);
            }

            var (fileStream, fileName) = result.Value;

            return new FileStreamResult(fileStream, "application/octet-stream") { FileDownloadName = fileName };
        }

        /// <summary>
        /// Сформировать серверный отчет асинхронно
        /// </summary>
        [ProducesResponseType(typeof(long), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 422)]
        [HttpPost("{id:int}/generate-async")]
        public async Task<IActionResult> GenerateAsync(int id, GenerateAsyncServerReportDto item)
        {
            // No file is produced here. The facade starts generation and returns a value,
            // documented as long, which is sent as the body on success, or the error on failure.
            var (statusCode, result) = await _serverReportsFacade.GenerateAsyncServerReport(id, item);

            return result.IsSuccess ? StatusCode(statusCode, result.Value) : StatusCode(statusCode, result.Error);
        }
    }
}

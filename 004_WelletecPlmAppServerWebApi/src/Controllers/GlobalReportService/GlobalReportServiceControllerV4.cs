using Asp.Versioning;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalReportService;
using Microsoft.AspNetCore.Mvc;

namespace Welletec.Plm.AppServer.WebApi.Controllers.GlobalReportService;

/// <summary>
/// The version segment in the route picks the API version. This controller serves both 4.0 and 5.0,
/// but actions marked with MapToApiVersion("5.0") exist only under v5.
/// </summary>
[Route("api/v{version:apiVersion}/GlobalReportService")]
[ApiVersion("4.0"), ApiVersion("5.0")]
[Tags(nameof(GlobalReportService))]
public class GlobalReportServiceControllerV4 : ApiController
{
    private readonly GlobalReportServiceFacade _reportTemplateFacade;

    public GlobalReportServiceControllerV4(GlobalReportServiceFacade reportTemplateFacade)
    {
        _reportTemplateFacade = reportTemplateFacade;
    }

    /// <summary>
    /// Получение типов шаблонов отчетов.
    /// </summary>
    /// <returns>Коллекция типов шаблонов отчетов.</returns>
    /// <response code="200">Успешное получение типов шаблонов отчетов.</response>
    [ProducesResponseType(typeof(IEnumerable<ServerTemplateTypeDto>), StatusCodes.Status200OK)]
    [HttpGet("server-template-types")]
    public ActionResult<IEnumerable<ServerTemplateTypeDto>> GetAllServerTemplateTypes()
    {
        // There is no failure path here. The response is always 200, with an empty list when no
        // types exist.
        var reportTemplateTypes = _reportTemplateFacade
            .GetAllServerTemplateTypes()
            .Select(x => x.ConvertToDto())
            .ToList();

        return Ok(reportTemplateTypes);
    }

    /// <summary>
    /// Регистрация шаблона серверного отчета.
    /// </summary>
    /// <param name="item">Новые данные о шаблоне серверного отчета.</param>
    /// <response code="201">Успешное создание шаблона серверного отчета.</response>
    /// <response code="409">Шаблон серверного отчета с таким именем уже существует.</response>
    /// <response code="422">Данные для создания серверного отчета не корректны или отсутствуют.</response>
    [ProducesResponseType(typeof(int), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpPost("server-templates")]
    public async Task<ActionResult<int>> RegisterServerTemplate([FromForm] RegisterServerTemplateDto item)
    {
        // The facade decides the status code and the controller passes it through unchanged. The
        // 201, 409 and 422 codes listed above therefore come from the facade.
        var (statusCode, result) = await _reportTemplateFacade.RegisterServerTemplate(item);
        
        // On success the body is the returned id. On failure it is the error string, sent with the
        // same facade-supplied code.
        return  result.IsSuccess
            ? StatusCode(statusCode, result.Value)
            : StatusCode(statusCode, result.Error);
    }

    /// <summary>
    /// Замена шаблона серверного отчета.
    /// </summary>
    /// <param name="id">Идентификатор заменяемого шаблона серверного отчета.</param>
    /// <param name="item">Новые данные о шаблоне серверного отчета.</param>
    /// <response code="204">Успешная замена шаблона серверного отчета.</response>
    /// <response code="404">Замена шаблона серверного отчета не найден.</response>
    /// <response code="409">Заменяемый шаблон серверного отчета уже используется.</response>
    /// <response code="422">Данные для замены шаблона серверного отчета не корректны или отсутствуют.</response>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [HttpPut("server-templates/{id:int}")]
    public async Task<IActionResult> ReplaceServerTemplate(int id, [FromForm] ReplaceServerTemplateDto item)
    {
        var (statusCode, result) = await _reportTemplateFacade.ReplaceServerTemplate(id, item);

        // On success only the status code is sent, with no body.
        return result.IsSuccess
            ? StatusCode(statusCode)
            : StatusCode(statusCode, result.Error);
    }

    /// <summary>
    /// Удаление шаблона отчета.
    /// </summary>
    /// <param name="id">Идентификатор шаблона отчета.</param>
    /// <response code="204">Успешное удаление шаблона отчета.</response>
    /// <response code="404">Шаблон отчета не найден.</response>
    /// <response code="409">Шаблон отчета используется. Удалить нельзя.</response>
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status409Conflict)]
    [HttpDelete("server-templates/{id:int}")]
    public ActionResult DeleteServerTemplate(int id)
    {
        // This is the only write action that is synchronous. The status code still comes from the
        // facade.
        var (statusCode, result) = _reportTemplateFacade.DeleteServerTemplate(id);
        
        return result.IsSuccess
            ? StatusCode(statusCode) 
            : StatusCode(statusCode, result.Error);
    }

    /// <summary>
    /// Получение списка шаблонов отчетов.
    /// </summary>
    /// <returns>Коллекция шаблонов отчетов.</returns>
    /// <response code="200">Успешное получение списка шаблонов отчетов.</response>
    [ProducesResponseType(typeof(IEnumerable<ServerTemplateDto>), StatusCodes.Status200OK)]
    [HttpGet("server-templates")]
    public ActionResult<IEnumerable<ServerTemplateDto>> GetAllServerTemplates()
    {
        var (statusCode, result) = _reportTemplateFacade.GetAllServerTemplates();
        
        // On failure the error string is returned and no conversion is attempted.
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }
        
        // The list is materialized here, so conversion runs and can fail inside the action rather
        // than during response serialization.
        var reportTemplates = result.Value
            .Select(x => x.ConvertToServerTemplateDto())
            .ToList();

        return Ok(reportTemplates);
    }

    /// <summary>
    /// Получение шаблона отчета по идентификатору.
    /// </summary>
    /// <param name="id">Идентификатор шаблона отчета.</param>
    /// <returns>Информация о шаблоне отчета.</returns>
    /// <response code="200">Успешное получение информации о шаблоне отчета.</response> 
    /// <response code="404">Заданный шаблон отчета не найден.</response>
    [ProducesResponseType(typeof(ServerTemplateDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("server-templates/{id:int}")]
    public ActionResult<ServerTemplateDto> GetServerTemplateById(int id)
    {
        // The int route constraint sends numeric segments here. GUID-shaped segments under the
        // same path go to GetServerTemplateByArchiveGuid.
        var (statusCode, result) = _reportTemplateFacade.GetServerTemplateById(id);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }
        
        var reportTemplate = result.Value.ConvertToServerTemplateDto();
        
        return Ok(reportTemplate);
    }
    
    /// <summary>
    /// Получение мета-информации о шаблоне отчета.
    /// </summary>
    /// <param name="guid">Идентификатор шаблона.</param>
    /// <returns>Информация о шаблоне отчета.</returns>
    /// <response code="200">Успешное получение информации о шаблоне отчета.</response> 
    /// <response code="404">Заданный шаблон отчета не найден.</response>
    [ProducesResponseType(typeof(ServerTemplateDto), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("server-templates/{guid:Guid}")]
    public ActionResult<ServerTemplateDto> GetServerTemplateByArchiveGuid(Guid guid)
    {
        // The lookup is by archive GUID rather than by numeric id, and it returns the same DTO
        // shape.
        var (statusCode, result) = _reportTemplateFacade.GetServerTemplateByArchiveGuid(guid);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }
        
        var reportTemplate = result.Value.ConvertToServerTemplateDto();
        
        return Ok(reportTemplate);
    }

    /// <summary>
    /// Скачивание шаблона отчета.
    /// </summary>
    /// <param name="id">Идентификатор шаблона отчета.</param>
    /// <returns>Файл шаблона отчета.</returns>
    /// <response code="200">Успешное скачивание файла шаблона отчета.</response>
    /// <response code="404">Заданный шаблон отчета не найден.</response>
    [ProducesResponseType(typeof(FileStreamResult), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [HttpGet("server-templates/{id:int}/download")]
    public async Task<IActionResult> DownloadServerTemplate(int id)
    {
        var (statusCode, result) = await _reportTemplateFacade.DownloadServerTemplate(id);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }

        var (fileTemplate, fileName) = result.Value;
        // Range processing lets clients fetch byte ranges of the template, for example to resume a
        // download. FileStreamResult disposes the stream once the response is written.
        return new FileStreamResult(fileTemplate, "application/octet-stream")
        {
            FileDownloadName = fileName,
            EnableRangeProcessing = true
        };
    }

    /// <summary>
    /// Генерация серверного отчета.
    /// </summary>
    /// <param name="id">Идентификатор шаблона.</param>
    /// <param name="item">Данные для генерации отчета.</param>
    /// <returns>Файл с серверным отчетом.</returns>
    /// <response code="200">Успешная генерация серверного отчета и скачивание файла.</response>
    /// <response code="404">Заданный шаблон отчета не найден.</response>
    /// <response code="422">Данные для генерации серверного отчета не корректны или отсутствуют.</response>
    [ProducesResponseType(typeof(FileStreamResult), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [DisableRequestSizeLimit]
    [HttpPost("server-templates/{id:int}/reports")]
    public async Task<IActionResult> GenerateInternalServerReport(int id, GenerateInternalServerReportDto item)
    {
        // DisableRequestSizeLimit lifts the server's request body size limit for this action, so
        // large generation payloads are accepted.
        var (statusCode, result) = await _reportTemplateFacade.GenerateInternalServerReport(id, item);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }

        var (reportFile, fileName) = result.Value;
        // Range processing is not enabled here, so a Range header is ignored and the whole
        // generated report is sent with status 200.
        return new FileStreamResult(reportFile, "application/octet-stream")
        {
            FileDownloadName = fileName
        };
    }
    
    /// <summary>
    /// Генерация серверного отчета.
    /// </summary>
    /// <param name="guid">Идентификатор шаблона серверного отчета.</param>
    /// <param name="item">Данные для генерации отчета.</param>
    /// <returns>Файл с серверным отчетом.</returns>
    /// <response code="200">Успешная генерация серверного отчета и скачивание файла.</response>
    /// <response code="404">Заданный шаблон отчета не найден.</response>
    /// <response code="422">Данные для генерации серверного отчета не корректны или отсутствуют.</response>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(FileStreamResult), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status404NotFound)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [DisableRequestSizeLimit]
    [HttpPost("server-templates/{guid:Guid}/reports")]
    public async Task<IActionResult> GenerateInternalServerReport(Guid guid, GenerateInternalServerReportDto item)
    {
        // This overload shares its name with the id overload. The route constraint decides which
        // one runs, and MapToApiVersion limits this one to v5 requests.
        var (statusCode, result) = await _reportTemplateFacade.GenerateInternalServerReport(guid, item);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }

        var (reportFile, fileName) = result.Value;
        return new FileStreamResult(reportFile, "application/octet-stream")
        {
            FileDownloadName = fileName
        };
    }

    /// <summary>
    /// Генерация серверного отчета.
    /// </summary>
    /// <param name="item">Данные для генерации отчета.</param>
    /// <returns>Файл с серверным отчетом.</returns>
    /// <response code="200">Успешная генерация серверного отчета и скачивание файла.</response>
    /// <response code="422">Данные для генерации серверного отчета не корректны или отсутствуют.</response>
    [MapToApiVersion("5.0")]
    [ProducesResponseType(typeof(FileStreamResult), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(string), StatusCodes.Status422UnprocessableEntity)]
    [DisableRequestSizeLimit]
    [HttpPost("reports/from-file")]
    public async Task<IActionResult> GenerateInternalServerReport([FromForm] GenerateInternalServerReportFromFileDto item)
    {
        // The template comes with the form upload instead of from storage, so there is no 404
        // case. Only 422 is documented for invalid input.
        var (statusCode, result) = await _reportTemplateFacade.GenerateInternalServerReport(item);
        
        if (result.IsFailure)
        {
            return StatusCode(statusCode, result.Error);
        }

        // The file name becomes the attachment name in the Content-Disposition header.
        var (reportFile, fileName) = result.Value;
        return new FileStreamResult(reportFile, "application/octet-stream")
        {
            FileDownloadName = fileName
        };
    }
}

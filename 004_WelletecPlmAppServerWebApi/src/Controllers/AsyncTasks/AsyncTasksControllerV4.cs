using Welletec.Plm.AppServer.WebApi.BackgroundServices;
using Welletec.Plm.AppServer.WebApi.BackgroundServices.AsyncTaskTracking;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;
using Welletec.Plm.AppServer.WebApi.Extensions;
using Welletec.Plm.AppServer.WebApi.Utilities;
using Asp.Versioning;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using IInternalAsyncTasksContract = Welletec.Plm.AppServer.Contracts.ServerAutomation.IInternalAsyncTasksContract;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks
{
    /// <summary>
    /// Serves API versions 4.0 and 5.0 on one route. It covers server-report and
    /// background-conversion tasks, plus a hidden callback endpoint that GSS calls when a batch
    /// finishes.
    /// </summary>
    [Tags("AsyncTasks")]
    [ApiVersion("4.0")]
    [ApiVersion("5.0")]
    [Route("api/v{version:apiVersion}/AsyncTasks")]
    public class AsyncTasksControllerV4 : ApiController
    {
        /// <summary>
        /// The callback endpoint accepts a request only when its ClientId header parses to this
        /// Guid. The comparison is on the parsed value, so any header form that Guid.TryParse
        /// accepts will match.
        /// </summary>
        private static readonly Guid _callbackClientId = new Guid("11111111-1111-1111-1111-111111111111");

        private const string CLIENT_ID_HEADER_NAME = "ClientId";

        private readonly AsyncTaskRepository _asyncTaskRepository;
        private readonly AsyncTasksFacade _asyncTasksFacade;
        private readonly IInternalAsyncTasksContract _internalAsyncTasksSystem;
        private readonly IDatabaseConnectionService _databaseConnectionService;
        private readonly AsyncTaskTrackingManager _asyncTaskTrackingManager;

        /// <summary>
        /// Конструктор контроллера асинхронных задач.
        /// </summary>
        /// <param name="asyncTaskRepository">Репозиторий асинхронных задач.</param>
        /// <param name="asyncTasksFacade">Фасад для выполнения различных операций над асинхронными задачами.</param>
        /// <param name="internalAsyncTasksSystem">
        /// Внутренний контракт доступа к системе ППО для выполнения операций над асинхронными задачами.
        /// </param>
        /// <param name="databaseConnectionService">Сервис для подключения к базам данных.</param>
        /// <param name="asyncTaskTrackingManager">
        /// Фоновый сервис для отслеживания асинхронных задач, которые выполняются во внешних сервисах.
        /// </param>
        public AsyncTasksControllerV4(
            AsyncTaskRepository asyncTaskRepository,
            AsyncTasksFacade asyncTasksFacade,
            IInternalAsyncTasksContract internalAsyncTasksSystem,
            IDatabaseConnectionService databaseConnectionService,
            AsyncTaskTrackingManager asyncTaskTrackingManager)
        {
            _asyncTaskRepository = asyncTaskRepository;
            _asyncTasksFacade = asyncTasksFacade;
            _internalAsyncTasksSystem = internalAsyncTasksSystem;
            _databaseConnectionService = databaseConnectionService;
            _asyncTaskTrackingManager = asyncTaskTrackingManager;
        }

        #region 3. Серверные макрокоманды

        /// <summary>
        /// Возвращает список асинхронных задач, которые были запущены в серверных отчётах.
        /// </summary>
        /// <param name="forAllUsers"><see langword="true"/> - Возвратить асинхронные задачи для всех пользователей. <see langword="false"/> - Возвратить асинхронные задачи только для текущего пользователя.</param>
        /// <response code="200">Список серверных отчётов, которые находятся в очереди на выполнение, выполняются, успешно/неуспешно завершены и отменены.</response>
        [ProducesResponseType(typeof(IEnumerable<ServerReportAsyncTaskDto>), 200)]
        [HttpGet("server-reports")]
        public ActionResult<IEnumerable<ServerReportAsyncTaskDto>> GetServerReportAsyncTasks(bool forAllUsers)
        {
            // ToList runs the whole read inside the action, so any deferred reading happens before
            // the response is written.
            var serverReportAsyncTasks = _internalAsyncTasksSystem
                .AsyncTasks_GetServerReportAsyncTasks(-1, -1, null, forAllUsers)
                .ReadToEnumerable<ServerReportAsyncTaskDto>()
                .ToList();

            return Ok(serverReportAsyncTasks);
        }

        /// <summary>
        /// Скачать файл с результатом выполнения асинхронной задачи формирования серверного отчёта.
        /// </summary>
        /// <param name="id">Уникальный идентификатор асинхронной задачи.</param>
        /// <response code="200">Файл с результатом выполнения асинхронной задачи формирования серверного отчёта.</response>
        /// <response code="404">Асинхронная задача с указанным идентификатором не найдена.</response>
        [ProducesResponseType(typeof(FileStreamResult), 200)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpGet("server-reports/{id:long}/download")]
        public async Task<IActionResult> DownloadServerReportFile(long id, CancellationToken cancellationToken)
        {
            // A failed lookup becomes a 404, and the repository's error text is the response body.
            var serverReportAsyncTaskResult = _asyncTaskRepository.GetServerReportAsyncTaskById(id);

            if (serverReportAsyncTaskResult.IsFailure)
            {
                return NotFound(serverReportAsyncTaskResult.Error);
            }

            // The request's cancellation token is passed on, so an aborted download stops the
            // conversion. The generic octet-stream type is sent whatever the report format is, and
            // FileDownloadName makes the response an attachment.
            var serverReportFileStream = await FileHelper.ConvertToStreamAsync(serverReportAsyncTaskResult.Value.ServerReportFileContent, cancellationToken);
            var serverReportFileName = serverReportAsyncTaskResult.Value.ServerReportFileName;

            return new FileStreamResult(serverReportFileStream, "application/octet-stream")
            {
                FileDownloadName = serverReportFileName
            };
        }

        /// <summary>
        /// Удаляет серверный отчёт.
        /// </summary>
        /// <param name="id">Уникальный идентификатор серверного отчёта.</param>
        /// <response code="200">Серверный отчёт успешно удалён.</response>
        /// <response code="404">Асинхронная задача с указанным идентификатором не найдена.</response>
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("server-reports/{id:long}")]
        public IActionResult DeleteServerReportAsyncTask(long id)
        {
            // Same lookup and 404 mapping as the download endpoint.
            var serverReportAsyncTaskResult = _asyncTaskRepository.GetServerReportAsyncTaskById(id);

            if (serverReportAsyncTaskResult.IsFailure)
            {
                return NotFound(serverReportAsyncTaskResult.Error);
            }

            // Removes the record in any state. Unlike cancel, nothing is sent to the external
            // service.
            _asyncTaskRepository.Delete(serverReportAsyncTaskResult.Value);

            return Ok();
        }

        /// <summary>
        /// Отменить асинхронную задачу по формированию серверного отчёта.
        /// </summary>
        /// <param name="id">Уникальный идентификатор асинхронной задачи.</param>
        /// <response code="200">Асинхронная задача успешно отменена.</response>
        /// <response code="404">Асинхронная задача с указанным идентификатором не найдена.</response>
        /// <response code="409">Асинхронная задача уже завершена или была отменена ранее.</response>
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPatch("server-reports/{id:long}/cancel")]
        public async Task<IActionResult> CancelServerReportAsyncTask(long id)
        {
            // The facade chooses the status: 404 for an unknown id, 409 when the task is already
            // finished, 400 when GSS rejects the abort, 200 on success. A success response has no
            // body.
            var (statusCode, result) = await _asyncTasksFacade.CancelServerReportAsyncTask(id);

            return result.IsSuccess
                ? StatusCode(statusCode)
                : StatusCode(statusCode, result.Error);
        }

        #endregion 3. Серверные макрокоманды

        #region 4. Фоновое преобразование

        /// <summary>
        /// Запустить фоновое преобразование для указанной версии объекта.
        /// </summary>
        /// <param name="id">Уникальный идентификатор версии объекта.</param>
        /// <param name="item">Входные данные для запуска макрокоманды преобразования документа по переданному набору фильтров преобразования.</param>
        /// <response code="200">Асинхронная задача успешно создана.</response>
        /// <response code="400">Входные данные некорректные.</response>
        /// <response code="404">Версия объекта с указанным идентификатором не существует.</response>
        [ProducesResponseType(typeof(long), 200)]
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [HttpPost("background-conversions/objects/{id:int}")]
        public async Task<IActionResult> RunBackgroundConversion(int id, RunBackgroundConversionDto item)
        {
            // On success the body is the new task id. A missing object version or script gives
            // 404, and a failed GSS run gives 400.
            var (statusCode, result) = await _asyncTasksFacade.RunBackgroundConversionAsyncTask(id, item);

            return result.IsSuccess
                ? StatusCode(statusCode, result.Value)
                : StatusCode(statusCode, result.Error);
        }

        /// <summary>
        /// Возвращает список асинхронных задач, которые были запущены во внешнем сервисе GSS для выполнения различных операций на сервере.
        /// </summary>
        /// <param name="startDateTime">Фильтр даты начала выполнения.</param>
        /// <param name="finishDateTime">Фильтр даты завершения выполнения.</param>
        /// <param name="forAllUsers"><see langword="true"/> - Возвратить асинхронные задачи для всех пользователей. <see langword="false"/> - Возвратить асинхронные задачи только для текущего пользователя.</param>
        /// <response code="200">Список асинхронных задач, которые находятся в очереди на выполнение, выполняются, успешно/неуспешно завершены и отменены.</response>
        [ProducesResponseType(typeof(IEnumerable<BackgroundConversionAsyncTaskDto>), 200)]
        [HttpGet("background-conversions")]
        public ActionResult<IEnumerable<BackgroundConversionAsyncTaskDto>> GetBackgroundConversionAsyncTasks(DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers)
        {
            // ToList runs the read inside the action, as for server reports.
            var backgroundConversionAsyncTasks = _internalAsyncTasksSystem
                .AsyncTasks_GetBackgroundConversionAsyncTasks(-1, -1, null, startDateTime, finishDateTime, forAllUsers)
                .ReadToEnumerable<BackgroundConversionAsyncTaskDto>()
                .ToList();

            return Ok(backgroundConversionAsyncTasks);
        }

        /// <summary>
        /// Удаляет фоновое преобразование.
        /// </summary>
        /// <param name="id">Уникальный идентификатор фонового преобразования.</param>
        /// <response code="200">Фоновое преобразование успешно удалено.</response>
        /// <response code="404">Асинхронная задача с указанным идентификатором не найдена.</response>
        [ProducesResponseType(typeof(string), 404)]
        [HttpDelete("background-conversions/{id:long}")]
        public IActionResult DeleteBackgroundConversionAsyncTask(long id)
        {
            var backgroundConversionAsyncTaskResult = _asyncTaskRepository.GetBackgroundConversionAsyncTaskById(id);

            if (backgroundConversionAsyncTaskResult.IsFailure)
            {
                return NotFound(backgroundConversionAsyncTaskResult.Error);
            }

            _asyncTaskRepository.Delete(backgroundConversionAsyncTaskResult.Value);

            return Ok();
        }

        /// <summary>
        /// Отменить асинхронную задачу по фоновому преобразованию документов.
        /// </summary>
        /// <param name="id">Уникальный идентификатор асинхронной задачи.</param>
        /// <response code="200">Асинхронная задача успешно отменена.</response>
        /// <response code="404">Асинхронная задача с указанным идентификатором не найдена.</response>
        /// <response code="409">Асинхронная задача уже завершена или была отменена ранее.</response>
        [ProducesResponseType(typeof(string), 400)]
        [ProducesResponseType(typeof(string), 404)]
        [ProducesResponseType(typeof(string), 409)]
        [HttpPatch("background-conversions/{id:long}/cancel")]
        public async Task<IActionResult> CancelBackgroundConversionAsyncTask(long id)
        {
            // Status mapping is the same as for cancelling a server report.
            var (statusCode, result) = await _asyncTasksFacade.CancelBackgroundConversionAsyncTask(id);

            return result.IsSuccess
                ? StatusCode(statusCode)
                : StatusCode(statusCode, result.Error);
        }

        #endregion 4. Фоновое преобразование

        #region Внутренние

        /// <summary>
        /// Колбэк от внешнего сервиса о результаты выполнения асинхронной задачи.
        /// </summary>
        /// <param name="batchGuid">Уникальный идентификатор пакета заданий во внешнем сервисе.</param>
        /// <param name="item">
        /// Результат выполнения пакета заданий: признак успешного завершения, данные результата
        /// либо код и текст ошибки.
        /// </param>
        [ApiExplorerSettings(IgnoreApi = true)]
        [HttpPost("gss/batches/{batchGuid:guid}")]
        public IActionResult ReceiveGSSCallback(Guid batchGuid, ReceiveGSSCallbackDto item)
        {
            // Authorization is checked before the body is validated, so an unrecognised caller
            // always gets 403, never 400.
            var clientAuthorizedResult = ClientAuthorized();

            if (clientAuthorizedResult.IsFailure)
            {
                return StatusCode(403, clientAuthorizedResult.Error);
            }

            // A successful batch must carry output. MarkAsFinalizing throws only on null, so this
            // check also turns away empty and whitespace output.
            if (item.IsSuccess && string.IsNullOrWhiteSpace(item.Output))
            {
                return BadRequest("Внешний сервис успешно завершил пакетное задание, но отправил пустой результат выполнения");
            }

            // A failed batch must carry an error message, because MarkAsFailed throws on null. The
            // error code may be absent.
            if (!item.IsSuccess && string.IsNullOrWhiteSpace(item.ErrorMessage))
            {
                return BadRequest("Внешний сервис неуспешно завершил пакетное задание, но отправил пустое сообщение об ошибке выполнения");
            }

            // The "D" format is lowercase hex with hyphens and no braces. This is the same form
            // MarkAsPendingGSSResult stores in ExternalServiceId, so the string lookups below
            // match.
            var batchGuidString = batchGuid.ToString("D");

            // The callback names its own database (at launch the facade sets it to the current
            // base). The task lives there, so the injected repository is not used in this method.
            var canConnectToDatabaseResult = _databaseConnectionService.CanConnectToDatabase(item.CallbackDatabaseName);

            if (canConnectToDatabaseResult.IsFailure)
            {
                return BadRequest(canConnectToDatabaseResult.Error);
            }

            // A repository built per request and bound to the database from the callback.
            var databaseGateway = new DatabaseAsyncTaskGateway(_databaseConnectionService, item.CallbackDatabaseName);
            var asyncTaskRepository = new AsyncTaskRepository(databaseGateway);

            // Both task kinds are looked up by the same batch id. If both match, both branches
            // run.
            var serverReportAsyncTaskResult = asyncTaskRepository.GetProcessingServerReportAsyncTaskByExternalServiceId(batchGuidString);

            if (serverReportAsyncTaskResult.IsSuccess)
            {
                var serverReportAsyncTask = serverReportAsyncTaskResult.Value;

                if (item.IsSuccess)
                {
                    // The output is saved before tracking starts, so the tracked task already has
                    // the generated report stored.
                    serverReportAsyncTask.MarkAsGeneratedServerReport(item.Output);
                    asyncTaskRepository.Save(serverReportAsyncTask);

                    _asyncTaskTrackingManager.StartTracking(serverReportAsyncTask, item.CallbackDatabaseName);
                }
                else
                {
                    // The error code is stored as sent and may be null.
                    serverReportAsyncTask.MarkAsFailed(item.ErrorCode, item.ErrorMessage);
                    asyncTaskRepository.Save(serverReportAsyncTask);
                }
            }

            // This runs even when a server report already matched above.
            var backgroundConversionAsyncTaskResult = asyncTaskRepository.GetProcessingBackgroundConversionAsyncTaskByExternalServiceId(batchGuidString);

            if (backgroundConversionAsyncTaskResult.IsSuccess)
            {
                var backgroundConversionAsyncTask = backgroundConversionAsyncTaskResult.Value;

                if (item.IsSuccess)
                {
                    // The conversion moves to Finalizing with its output and is saved, then moves
                    // to Completed and is saved again. That is two writes in one request, and the
                    // result is stored only by MarkAsFinalizing.
                    backgroundConversionAsyncTask.MarkAsFinalizing(item.Output);
                    asyncTaskRepository.Save(backgroundConversionAsyncTask);

                    backgroundConversionAsyncTask.MarkAsCompleted();
                    asyncTaskRepository.Save(backgroundConversionAsyncTask);
                }
                else
                {
                    backgroundConversionAsyncTask.MarkAsFailed(item.ErrorCode, item.ErrorMessage);
                    asyncTaskRepository.Save(backgroundConversionAsyncTask);
                }
            }

            // 200 if either lookup matched. 404 only when neither did.
            if (serverReportAsyncTaskResult.IsSuccess || backgroundConversionAsyncTaskResult.IsSuccess)
            {
                return Ok();
            }

            return NotFound($"Асинхронная задача, ожидающая выполнения от внешнего сервиса, с идентификатором внешнего сервиса {batchGuidString} не существует");
        }

        /// <summary>
        /// Проверить, что запрос инициирован от доверенного клиента.
        /// </summary>
        private Result ClientAuthorized()
        {
            // Only the first ClientId header value is parsed. A missing header, an unparsable
            // value or a different Guid all fail, and the caller maps that to 403.
            if (HttpContext.Request.Headers.TryGetValue(CLIENT_ID_HEADER_NAME, out var clientIds)
                && Guid.TryParse(clientIds.FirstOrDefault(), out var clientId)
                && clientId == _callbackClientId)
            {
                return Result.Success();
            }

            return Result.Failure("Доступ запрещён, так как текущий пользователь не прошёл авторизацию");
        }

        #endregion Внутренние
    }
}

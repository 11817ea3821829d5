/*
 * Runs long operations as script batches in the external GSS service. It creates the local task
 * record, starts or aborts the batch through GSSFacade, and moves the task through its states,
 * saving the task after each change. Each public method returns an HTTP status code with a Result,
 * and the controller copies both into the response, so status codes are chosen here. Starting a
 * conversion stores the GSS batch id on the task. The controller's GSS callback later finds the
 * task by that id, and cancellation uses it to abort the batch.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Welletec.Plm.AppServer.WebApi.Controllers.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.AsyncTasks;
using Welletec.Plm.AppServer.WebApi.DTO.GlobalScriptService;
using Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos;
using Welletec.Plm.AppServer.WebApi.Extensions;
using CSharpFunctionalExtensions;
using Microsoft.AspNetCore.Http;
using System;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks
{
    /// <summary>
    /// Фасад для выполнения различных операций над асинхронными задачами.
    /// </summary>
    public sealed class AsyncTasksFacade
    {
        private static readonly JsonSerializerOptions _jsonSerializerOptions = new()
        {
            WriteIndented = true,
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        private readonly IObjectInfoContract _objectInfoSystem;
        private readonly IMainSystemConnectionContract _mainSystemConnection;
        private readonly GSSFacade _gssFacade;
        private readonly AsyncTaskRepository _asyncTaskRepository;

        /// <summary>
        /// Конструктор фасада для выполнения различных операций над асинхронными задачами.
        /// </summary>
        /// <param name="objectInfoSystem">Внешний контракт доступа к системе ППО работы с информацией об объектах.</param>
        /// <param name="mainSystemConnection">Внешний контракт доступа к системе ППО для работы с установлением соединения к базе данных системы ППО.</param>
        /// <param name="gssFacade">Фасад внешнего сервиса GSS.</param>
        /// <param name="asyncTaskRepository">Репозиторий асинхронных задач.</param>
        /// <exception cref="ArgumentNullException">В конструктор передано пустое значение обязательного аргумента.</exception>
        public AsyncTasksFacade(
            IObjectInfoContract objectInfoSystem,
            IMainSystemConnectionContract mainSystemConnection,
            GSSFacade gssFacade,
            AsyncTaskRepository asyncTaskRepository)
        {
            // Null dependencies fail when the facade is constructed, not on the first request that
            // uses them.
            _objectInfoSystem = objectInfoSystem ?? throw new ArgumentNullException(nameof(objectInfoSystem));
            _mainSystemConnection = mainSystemConnection ?? throw new ArgumentNullException(nameof(mainSystemConnection));
            _gssFacade = gssFacade ?? throw new ArgumentNullException(nameof(gssFacade));
            _asyncTaskRepository = asyncTaskRepository ?? throw new ArgumentNullException(nameof(asyncTaskRepository));
        }

        /// <summary>
        /// Запустить фоновое преобразование для указанной версии объекта.
        /// </summary>
        /// <param name="objectId">Уникальный идентификатор версии объекта.</param>
        /// <param name="item">Входные данные для запуска макрокоманды преобразования документа по переданному набору фильтров преобразования.</param>
        public async Task<(int statusCode, Result<long> result)> RunBackgroundConversionAsyncTask(int objectId, RunBackgroundConversionDto item)
        {
            // Mode 15 version lookup; the result is only checked for existence and its fields are
            // not read further.
            var versionInfo = _objectInfoSystem
               .GetInfoAboutVersion(null, null, null, objectId, 15)
               .ReadToEnumerable<V4_GetInfoAboutVersionMode15OutputDto>()
               .FirstOrDefault();

            if (versionInfo == null)
            {
                return (StatusCodes.Status404NotFound, Result.Failure<long>($"Версия объекта с идентификатором {objectId} не существует"));
            }

            // The script is looked up by item.ScriptGuid as a folder guid. Any GSS error is
            // returned as 404, and the status code GSS sent is discarded.
            var (_, envelope) = await _gssFacade.GetScriptByFolderGuidAsync_V4(item.ScriptGuid);

            if (envelope.HasError)
            {
                return (StatusCodes.Status404NotFound, Result.Failure<long>(envelope.Error));
            }

            var script = envelope.Result;

            // For objectId 42 this yields indented JSON with the keys objectId, conversionRule and
            // customData, which becomes the task's DisplayInfo.
            var displayInfo = JsonSerializer.Serialize(
                new
                {
                    objectId,
                    conversionRule = item.ConversionRule,
                    customData = item.CustomData
                },
                _jsonSerializerOptions);

            var asyncTaskBackgroundConversion = new AsyncTaskBackgroundConversion(displayInfo);

            // Saved before GSS is called, so the task gets the Id this method returns; at this
            // point it is Pending with no external id. If RunScriptAsync fails, 400 is returned
            // and the saved record stays Pending.
            _asyncTaskRepository.Save(asyncTaskBackgroundConversion);

            // CallbackDatabaseName is the name of the current database. The controller's callback
            // opens a connection to that database by this name to find the task.
            var runScriptAsyncDto = new RunScriptAsyncDto
            {
                CreateBatchData = new CreateBatchDto
                {
                    Name = null,
                    IdleLifetime = null
                },
                CallbackServerAddress = item.CallbackServerAddress,
                CallbackDatabaseName = _mainSystemConnection.CurrentBase.ToString(),
                RunScriptData = item.RunScriptData
            };

            var (_, runScriptFormEnvelope) = await _gssFacade.RunScriptAsync(script.Id, runScriptAsyncDto);

            if (runScriptFormEnvelope.HasError)
            {
                return (StatusCodes.Status400BadRequest, Result.Failure<long>(runScriptFormEnvelope.Error));
            }

            // Result is the batch guid that GSS assigned to this run.
            var scriptBatchGuid = runScriptFormEnvelope.Result;

            // Stores the guid in "D" form (hyphenated hex) and sets the state to Processing. The
            // callback looks up Processing tasks by this exact string, so this save is what lets
            // the callback match. Guid.Empty makes MarkAsPendingGSSResult throw
            // InvalidOperationException.
            asyncTaskBackgroundConversion.MarkAsPendingGSSResult(scriptBatchGuid);
            _asyncTaskRepository.Save(asyncTaskBackgroundConversion);

            return (StatusCodes.Status200OK, Result.Success(asyncTaskBackgroundConversion.Id));
        }

        /// <summary>
        /// Отменить асинхронную задачу по формированию серверного отчёта.
        /// </summary>
        /// <param name="id">Уникальный идентификатор асинхронной задачи.</param>
        public async Task<(int statusCode, Result result)> CancelServerReportAsyncTask(long id)
        {
            var serverReportAsyncTaskResult = _asyncTaskRepository.GetServerReportAsyncTaskById(id);

            if (serverReportAsyncTaskResult.IsFailure)
            {
                return (StatusCodes.Status404NotFound, Result.Failure(serverReportAsyncTaskResult.Error));
            }

            var serverReportAsyncTask = serverReportAsyncTaskResult.Value;

            // Fails for Completed, Failed and Cancelled; any other state passes.
            var canCancelResult = serverReportAsyncTask.CanCancel();

            if (canCancelResult.IsFailure)
            {
                return (StatusCodes.Status409Conflict, Result.Failure(canCancelResult.Error));
            }

            // The batch is aborted before the local state changes, so a GSS failure leaves the
            // task untouched. The status code from GSS is replaced by 400.
            var abortScriptBatch = await AbortScriptBatchAsync(serverReportAsyncTask.ExternalServiceId);

            if (abortScriptBatch.result.IsFailure)
            {
                return (StatusCodes.Status400BadRequest, Result.Failure(abortScriptBatch.result.Error));
            }

            serverReportAsyncTask.MarkAsCancelled();
            _asyncTaskRepository.Save(serverReportAsyncTask);

            return (StatusCodes.Status200OK, Result.Success());
        }

        /// <summary>
        /// Отменить асинхронную задачу по фоновому преобразованию документов.
        /// </summary>
        /// <param name="id">Уникальный идентификатор асинхронной задачи.</param>
        public async Task<(int statusCode, Result result)> CancelBackgroundConversionAsyncTask(long id)
        {
            var backgroundConversionAsyncTaskResult = _asyncTaskRepository.GetBackgroundConversionAsyncTaskById(id);

            if (backgroundConversionAsyncTaskResult.IsFailure)
            {
                return (StatusCodes.Status404NotFound, Result.Failure(backgroundConversionAsyncTaskResult.Error));
            }

            var backgroundConversionAsyncTask = backgroundConversionAsyncTaskResult.Value;

            // Same state rule as for server reports: a finished or already cancelled task gives
            // 409.
            var canCancelResult = backgroundConversionAsyncTask.CanCancel();

            if (canCancelResult.IsFailure)
            {
                return (StatusCodes.Status409Conflict, Result.Failure(canCancelResult.Error));
            }

            var abortScriptBatch = await AbortScriptBatchAsync(backgroundConversionAsyncTask.ExternalServiceId);

            if (abortScriptBatch.result.IsFailure)
            {
                return (StatusCodes.Status400BadRequest, Result.Failure(abortScriptBatch.result.Error));
            }

            // MarkAsCancelled runs CanCancel again and throws if it fails. The check above turns
            // that case into a 409 instead of an exception.
            backgroundConversionAsyncTask.MarkAsCancelled();
            _asyncTaskRepository.Save(backgroundConversionAsyncTask);

            return (StatusCodes.Status200OK, Result.Success());
        }

        /// <summary>
        /// Shared by both cancel paths; only the Result is read by the callers.
        /// </summary>
        private async Task<(int statusCode, Result result)> AbortScriptBatchAsync(string externalServiceId)
        {
            // A task that never got a batch id, such as one left Pending with a null
            // ExternalServiceId, fails TryParse. GSS is then skipped and success is returned, so
            // the task can still be marked cancelled.
            if (Guid.TryParse(externalServiceId, out var scriptBatchGuid))
            {
                var (statusCode, envelope) = await _gssFacade.AbortScriptBatch(scriptBatchGuid);

                if (envelope.HasError)
                {
                    // Passes on the status code GSS returned, although both callers answer with
                    // 400 instead.
                    return (statusCode, Result.Failure(envelope.Error));
                }
            }

            return (StatusCodes.Status200OK, Result.Success());
        }
    }
}

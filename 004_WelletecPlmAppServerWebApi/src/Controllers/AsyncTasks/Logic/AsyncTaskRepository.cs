/*
 * Loads and saves asynchronous tasks of two kinds, server reports and background data conversions,
 * through an IAsyncTaskGateway. Query methods ask the gateway for DAO rows filtered by id, state
 * or external service id, and the private Map overloads turn each row into a domain entity by
 * writing its fields through reflection. Save picks a gateway call from the entity's current
 * State, so callers must move the entity into the target state before calling it. Server report
 * rows come back as AsyncTaskServerReportProxy objects built with the gateway, while background
 * conversion entities are returned as they are.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Репозиторий асинхронных задач.
/// </summary>
public sealed class AsyncTaskRepository
{
    /// <summary>
    /// The only data source for every query, save and delete; it is set once in the constructor and
    /// never changes.
    /// </summary>
    private readonly IAsyncTaskGateway _asyncTaskGateway;

    /// <exception cref="ArgumentNullException"><paramref name="asyncTaskGateway"/> равен <see langword="null"/>.</exception>
    public AsyncTaskRepository(IAsyncTaskGateway asyncTaskGateway)
    {
        _asyncTaskGateway = asyncTaskGateway ?? throw new ArgumentNullException(nameof(asyncTaskGateway));
    }

    #region Server report.

    /// <summary>
    /// Возвращает асинхронную задачу серверного отчёта по указанному идентификатору.
    /// </summary>
    /// <param name="id">Целочисленный уникальный идентификатор.</param>
    public Result<AsyncTaskServerReport> GetServerReportAsyncTaskById(long id)
    {
        // Queries by id alone, passing null for the state and external service id arguments.
        var asyncTaskDaos = _asyncTaskGateway.GetServerReportAsyncTasks(id, null, null);

        // An empty list means no task with this id exists. This is reported as a failed Result,
        // not as an exception.
        if (asyncTaskDaos.Count == 0)
        {
            return Result.Failure<AsyncTaskServerReport>($"Асинхронная задача по формированию серверного отчёта с идентификатором {id} не существует");
        }

        // Only the first returned row is mapped; any further rows are ignored.
        var asyncTask = Map(asyncTaskDaos[0]);

        return Result.Success(asyncTask);
    }

    /// <summary>
    /// Возвращает выполняемую асинхронную задачу серверного отчёта по указанному идентификатору внешнего сервиса.
    /// </summary>
    /// <param name="externalServiceId">Идентификатор внешнего сервиса.</param>
    public Result<AsyncTaskServerReport> GetProcessingServerReportAsyncTaskByExternalServiceId(string externalServiceId)
    {
        // A null, empty or whitespace id is rejected before the gateway is called.
        if (string.IsNullOrWhiteSpace(externalServiceId))
        {
            return Result.Failure<AsyncTaskServerReport>("Идентификатор внешнего сервиса является обязательным");
        }

        // Restricted to the Processing state, so a task with the same external id that is already
        // finalizing, completed, failed or cancelled is not found here.
        var asyncTaskDaos = _asyncTaskGateway.GetServerReportAsyncTasks(null, AsyncTaskState.Processing.Id, externalServiceId);

        if (asyncTaskDaos.Count == 0)
        {
            return Result.Failure<AsyncTaskServerReport>($"Асинхронная задача по формированию серверного отчёта, ожидающая выполнения от внешнего сервиса, с идентификатором внешнего сервиса {externalServiceId} не существует");
        }

        var asyncTask = Map(asyncTaskDaos[0]);

        return Result.Success(asyncTask);
    }

    /// <summary>
    /// Возвращает асинхронные задачи серверных отчётов, завершённых или не завершённых из-за неисправностей.
    /// </summary>
    /// <param name="finishedSince">Дата и время в течение которых запись асинхронной задачи считается не удаленной.</param>
    public IReadOnlyList<AsyncTaskServerReport> GetFinishedServerReportAsyncTasks(DateTime finishedSince)
    {
        // Fetches every server report row and then filters in memory. Rows without a finish time
        // are dropped. The bound is inclusive: with finishedSince at 10:00, a task finished at
        // 10:00 is kept and one finished at 09:59 is not.
        return _asyncTaskGateway.GetServerReportAsyncTasks(null, null, null)
            .Where(at => at.FinishDateTime.HasValue && at.FinishDateTime.Value >= finishedSince)
            .Select(Map)
            .ToList();
    }

    /// <summary>
    /// Возвращает не завершённые из-за неисправностей или зависших асинхронные задачи серверных отчётов,
    /// дата и время последней модификации которых раньше указанных.
    /// </summary>
    /// <param name="olderThan">Дата и время, во время которых асинхронная задача считается не завершённой.</param>
    public IReadOnlyList<AsyncTaskServerReport> GetStuckServerReportAsyncTasks(DateTime olderThan)
    {
        // Takes only Processing rows and keeps those last modified at or before olderThan. For
        // example, with olderThan at 12:00, a row modified at 12:00 counts as stuck and one
        // modified at 12:01 does not.
        return _asyncTaskGateway.GetServerReportAsyncTasks(null, AsyncTaskState.Processing.Id, null)
            .Where(at => at.ModifiedDateTime <= olderThan)
            .Select(Map)
            .ToList();
    }

    #endregion

    #region Background conversion.

    /// <summary>
    /// Возвращает асинхронную задачу фонового преобразования данных по указанному идентификатору.
    /// </summary>
    /// <param name="id">Целочисленный уникальный идентификатор.</param>
    public Result<AsyncTaskBackgroundConversion> GetBackgroundConversionAsyncTaskById(long id)
    {
        // Same lookup as for server reports, but against the background conversion rows.
        var asyncTaskDaos = _asyncTaskGateway.GetBackgroundConversionAsyncTasks(id, null, null);

        // No row for this id gives a failed Result.
        if (asyncTaskDaos.Count == 0)
        {
            return Result.Failure<AsyncTaskBackgroundConversion>($"Асинхронная задача фонового преобразования данных с идентификатором {id} не существует");
        }

        // Only the first row is used.
        var asyncTask = Map(asyncTaskDaos[0]);

        return Result.Success(asyncTask);
    }

    /// <summary>
    /// Возвращает выполняемую асинхронную задачу фонового преобразования данных по указанному идентификатору внешнего сервиса.
    /// </summary>
    /// <param name="externalServiceId">Идентификатор внешнего сервиса.</param>
    public Result<AsyncTaskBackgroundConversion> GetProcessingBackgroundConversionAsyncTaskByExternalServiceId(string externalServiceId)
    {
        // Blank ids fail before the gateway is queried.
        if (string.IsNullOrWhiteSpace(externalServiceId))
        {
            return Result.Failure<AsyncTaskBackgroundConversion>("Идентификатор внешнего сервиса является обязательным");
        }

        // Only tasks in the Processing state match the external service id.
        var asyncTaskDaos = _asyncTaskGateway.GetBackgroundConversionAsyncTasks(null, AsyncTaskState.Processing.Id, externalServiceId);

        if (asyncTaskDaos.Count == 0)
        {
            return Result.Failure<AsyncTaskBackgroundConversion>($"Асинхронная задача фонового преобразования данных, ожидающая выполнения от внешнего сервиса, с идентификатором внешнего сервиса {externalServiceId} не существует");
        }

        var asyncTask = Map(asyncTaskDaos[0]);

        return Result.Success(asyncTask);
    }

    /// <summary>
    /// Возвращает асинхронные задачи фонового преобразования данных, завершённых или не завершённых из-за неисправностей.
    /// </summary>
    /// <param name="finishedSince">Дата и время в течение которых запись асинхронной задачи считается не удаленной.</param>
    public IReadOnlyList<AsyncTaskBackgroundConversion> GetFinishedBackgroundConversionAsyncTasks(DateTime finishedSince)
    {
        // The finish-time filter runs in memory after all background conversion rows are loaded;
        // rows without a finish time are excluded.
        return _asyncTaskGateway.GetBackgroundConversionAsyncTasks(null, null, null)
            .Where(at => at.FinishDateTime.HasValue && at.FinishDateTime.Value >= finishedSince)
            .Select(Map)
            .ToList();
    }

    /// <summary>
    /// Возвращает не завершённые из-за неисправностей или зависших асинхронные задачи фонового преобразования данных,
    /// дата и время последней модификации которых раньше указанных.
    /// </summary>
    /// <param name="olderThan">Дата и время, во время которых асинхронная задача считается не завершённой.</param>
    public IReadOnlyList<AsyncTaskBackgroundConversion> GetStuckBackgroundConversionAsyncTasks(DateTime olderThan)
    {
        // A Processing task counts as stuck when its modification time is at or before olderThan.
        return _asyncTaskGateway.GetBackgroundConversionAsyncTasks(null, AsyncTaskState.Processing.Id, null)
            .Where(at => at.ModifiedDateTime <= olderThan)
            .Select(Map)
            .ToList();
    }

    #endregion

    /// <summary>
    /// Сохраняет асинхронную задачу серверного отчета.
    /// </summary>
    /// <param name="asyncTask">Асинхронная задача.</param>
    public void Save(AsyncTaskServerReport asyncTask)
    {
        // Throws before any state is examined, so a null task never reaches the gateway.
        ArgumentNullException.ThrowIfNull(asyncTask, nameof(asyncTask));

        // Pending means the task is not stored yet. The gateway creates the row, and the new id is
        // written back into the entity by reflection, so asyncTask.Id is usable once Save returns.
        if (asyncTask.State == AsyncTaskState.Pending)
        {
            var id = _asyncTaskGateway.CreateServerReportAsyncTask(asyncTask.DisplayInfo, asyncTask.ServerReportId, asyncTask.ServerReportExportFormat.Id, asyncTask.StartDateTime);
            EntityReflectionHelper.SetLongId(asyncTask, id);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Processing)
        {
            // Reads ExternalServiceType.Id, which relies on the type having been set when the task
            // entered Processing; MarkAsPendingGSSResult sets it to GSS.
            _asyncTaskGateway.MarkAsyncTaskAsProcessing(asyncTask.Id, asyncTask.ExternalServiceId, asyncTask.ExternalServiceType.Id,
                asyncTask.ModifiedDateTime);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Finalizing)
        {
            // Stores the script result text together with the modification time.
            _asyncTaskGateway.MarkAsyncTaskAsFinalizing(asyncTask.Id, asyncTask.Result, asyncTask.ModifiedDateTime);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Completed)
        {
            // Writes the report file content and name. FinishDateTime.Value requires a finish
            // time, which MarkAsCompleted sets together with the Completed state.
            _asyncTaskGateway.SaveServerReportAsyncTaskResult(asyncTask.Id, asyncTask.ServerReportFileContent, asyncTask.ServerReportFileName,
                asyncTask.FinishDateTime.Value);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Failed)
        {
            // Stores the error code, message and finish time; the error code may be null.
            _asyncTaskGateway.MarkAsyncTaskAsFailed(asyncTask.Id, asyncTask.ErrorCode, asyncTask.ErrorMessage, asyncTask.FinishDateTime.Value);
            return;
        }

        // Checked last. A state matching none of the branches falls through without any gateway
        // call.
        if (asyncTask.State == AsyncTaskState.Cancelled)
        {
            _asyncTaskGateway.MarkAsyncTaskAsCancelled(asyncTask.Id, asyncTask.FinishDateTime.Value);
        }
    }

    /// <summary>
    /// Сохраняет асинхронную задачу фонового преобразования данных.
    /// </summary>
    /// <param name="asyncTask">Асинхронная задача.</param>
    public void Save(AsyncTaskBackgroundConversion asyncTask)
    {
        ArgumentNullException.ThrowIfNull(asyncTask, nameof(asyncTask));

        if (asyncTask.State == AsyncTaskState.Pending)
        {
            // Creation for background conversions takes only the display info and the start time,
            // with no report fields.
            var id = _asyncTaskGateway.CreateBackgroundConversionAsyncTask(asyncTask.DisplayInfo, asyncTask.StartDateTime);
            EntityReflectionHelper.SetLongId(asyncTask, id);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Processing)
        {
            // Same Processing update as for server reports; it needs ExternalServiceType to be
            // set.
            _asyncTaskGateway.MarkAsyncTaskAsProcessing(asyncTask.Id, asyncTask.ExternalServiceId, asyncTask.ExternalServiceType.Id,
                asyncTask.ModifiedDateTime);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Finalizing)
        {
            // Finalizing stores the result text and the modification time.
            _asyncTaskGateway.MarkAsyncTaskAsFinalizing(asyncTask.Id, asyncTask.Result, asyncTask.ModifiedDateTime);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Completed)
        {
            // Unlike server reports, completion records only the finish time, with no file content
            // or name.
            _asyncTaskGateway.FinishBackgroundConversionAsyncTask(asyncTask.Id, asyncTask.FinishDateTime.Value);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Failed)
        {
            // Failure stores the error code, message and finish time.
            _asyncTaskGateway.MarkAsyncTaskAsFailed(asyncTask.Id, asyncTask.ErrorCode, asyncTask.ErrorMessage, asyncTask.FinishDateTime.Value);
            return;
        }

        if (asyncTask.State == AsyncTaskState.Cancelled)
        {
            // Cancellation stores only the finish time.
            _asyncTaskGateway.MarkAsyncTaskAsCancelled(asyncTask.Id, asyncTask.FinishDateTime.Value);
        }
    }

    /// <summary>
    /// Удаляет запись асинхронной задачи.
    /// </summary>
    /// <param name="asyncTask">Асинхронная задача.</param>
    public void Delete(AsyncTask asyncTask)
    {
        // Any AsyncTask is accepted; only its Id is passed on.
        ArgumentNullException.ThrowIfNull(asyncTask, nameof(asyncTask));

        // Deletes the record by id, whatever state the task is in.
        _asyncTaskGateway.DeleteAsyncTask(asyncTask.Id);
    }

    private AsyncTaskServerReport Map(AsyncTaskServerReportDao dao)
    {
        // Creates the entity without its public constructor, so no argument checks run and no
        // DateTime.Now defaults are applied; every value comes from the row.
        var entity = EntityReflectionHelper.CreateLongEntity<AsyncTaskServerReport>();
        // A null column means no external service is attached, so the property stays null instead
        // of failing the lookup.
        var externalServiceType = dao.ExternalServiceType.HasValue
            ? AsyncTaskExternalServiceType.FromId(dao.ExternalServiceType.Value).Value
            : null;
        // Reading Value of a failed Result throws, so an unknown stored state or export format id
        // stops the mapping instead of producing a partial entity.
        var state = AsyncTaskState.FromId(dao.State).Value;
        var exportFormat = ServerReportExportFormat.FromId(dao.ServerReportExportFormat).Value;

        EntityReflectionHelper.SetLongId(entity, dao.Id);
        // The _INFO column feeds the DisplayInfo property. Each setter targets the field behind
        // the named property, so nameof keeps these names in step with the entity when it is
        // renamed.
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.DisplayInfo), dao.Info);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.Result), dao.Result);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.StartDateTime), dao.StartDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ModifiedDateTime), dao.ModifiedDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.FinishDateTime), dao.FinishDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ErrorCode), dao.ErrorCode);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ErrorMessage), dao.ErrorMessage);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ExternalServiceId), dao.ExternalServiceId);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ExternalServiceType), externalServiceType);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.State), state);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ServerReportId), dao.ServerReportId);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ServerReportExportFormat), exportFormat);
        // Only the file name is loaded here; ServerReportFileContent is not set from the row.
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskServerReport.ServerReportFileName), dao.ServerReportFileName);

        // The entity is wrapped in a proxy built with the same gateway, so server report reads
        // return the proxy type and not the plain entity.
        return new AsyncTaskServerReportProxy(entity, _asyncTaskGateway);
    }

    /// <summary>
    /// Mirrors the server report mapping without the report id, export format and file name.
    /// </summary>
    private AsyncTaskBackgroundConversion Map(AsyncTaskBackgroundConversionDao dao)
    {
        var entity = EntityReflectionHelper.CreateLongEntity<AsyncTaskBackgroundConversion>();
        var externalServiceType = dao.ExternalServiceType.HasValue
            ? AsyncTaskExternalServiceType.FromId(dao.ExternalServiceType.Value).Value
            : null;
        // An unknown state id makes Value throw here as well.
        var state = AsyncTaskState.FromId(dao.State).Value;

        EntityReflectionHelper.SetLongId(entity, dao.Id);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.DisplayInfo), dao.Info);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.Result), dao.Result);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.StartDateTime), dao.StartDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.ModifiedDateTime), dao.ModifiedDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.FinishDateTime), dao.FinishDateTime);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.ErrorCode), dao.ErrorCode);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.ErrorMessage), dao.ErrorMessage);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.ExternalServiceId), dao.ExternalServiceId);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.ExternalServiceType), externalServiceType);
        EntityReflectionHelper.SetValueToFieldByPropertyLongEntity(entity, nameof(AsyncTaskBackgroundConversion.State), state);

        // Returned directly, with no proxy, unlike server report tasks.
        return entity;
    }
}

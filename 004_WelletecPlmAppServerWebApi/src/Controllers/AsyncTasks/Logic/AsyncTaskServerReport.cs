using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;
using Report = Welletec.Plm.AppServer.WebApi.Entities.Report;

/// <summary>
/// Асинхронная задача серверного отчета.
/// </summary>
public class AsyncTaskServerReport : AsyncTask
{
    private readonly int _serverReportId;
    private readonly ServerReportExportFormat _serverReportExportFormat;
    private string _serverReportFileName;
    private byte[] _serverReportFileContent;

    /// <summary>
    /// Идентификатор серверного отчета.
    /// </summary>
    public virtual int ServerReportId => _serverReportId;

    /// <summary>
    /// Формат выгрузки серверного отчета.
    /// </summary>
    public virtual ServerReportExportFormat ServerReportExportFormat => _serverReportExportFormat;

    /// <summary>
    /// Имя файла с сохранённым результатом.
    /// </summary>
    public virtual string ServerReportFileName => _serverReportFileName;

    /// <summary>
    /// Сохраненный результат в бинарном представлении.
    /// </summary>
    public virtual byte[] ServerReportFileContent => _serverReportFileContent;

    /// <summary>
    /// Данный конструктор для наследников.
    /// </summary>
    protected AsyncTaskServerReport()
    {

    }

    /// <exception cref="ArgumentNullException"><paramref name="displayName"/> или <paramref name="serverReport"/> или <paramref name="exportFormat"/> равен <see langword="null"/>.</exception>
    public AsyncTaskServerReport(string displayName, Report serverReport, ServerReportExportFormat exportFormat)
    {
        // A new task starts Pending in the ServerReports category. Only the report's Id is kept,
        // not the Report object.
        _displayInfo = displayName ?? throw new ArgumentNullException(nameof(displayName));
        if (serverReport == null)
        {
            throw new ArgumentNullException(nameof(serverReport));
        }

        _serverReportId = serverReport.Id;
        _serverReportExportFormat = exportFormat ?? throw new ArgumentNullException(nameof(exportFormat));
        _category = AsyncTaskCategory.ServerReports;
        // Start and modified times are equal on creation and come from the local clock. The
        // repository's stuck and finished cutoffs are compared against these values.
        _startDateTime = DateTime.Now;
        _modifiedDateTime = _startDateTime;
        _state = AsyncTaskState.Pending;
    }

    /// <summary>
    /// Помечает асинхронную задачу как ожидающую ответа от сервиса выполнения заданий (ГСС), т.е. как выполняемую внешним сервисом.
    /// </summary>
    /// <param name="scriptBatchGuid">Уникальный идентификатор пакета скриптов в сервисе выполнения заданий (ГСС).</param>
    /// <exception cref="InvalidOperationException">Уникальный глобальный идентификатор пакета заданий не может быть <see cref="Guid.Empty" />.</exception>
    public virtual void MarkAsPendingGSSResult(Guid scriptBatchGuid)
    {
        // An empty Guid is rejected because the external id is later used to look the task up
        // while it is Processing.
        if (scriptBatchGuid == Guid.Empty)
        {
            throw new InvalidOperationException("Уникальный глобальный идентификатор пакета заданий не может быть пустым");
        }

        // Format "D" gives 32 hex digits in hyphenated groups of 8-4-4-4-12, 36 characters in all.
        // Lookups by external id must pass the same form.
        _externalServiceId = scriptBatchGuid.ToString("D");
        _externalServiceType = AsyncTaskExternalServiceType.GSS;
        _modifiedDateTime = DateTime.Now;
        _state = AsyncTaskState.Processing;
    }

    /// <summary>
    /// Помечает асинхронную задачу как сформировавшую серверный отчет.
    /// </summary>
    /// <param name="scriptResult">Результат работы скриптов в формате json (по контракту).</param>
    /// <exception cref="ArgumentNullException"><paramref name="scriptResult"/> равен <see langword="null" />.</exception>
    public virtual void MarkAsGeneratedServerReport(string scriptResult)
    {
        // Finalizing keeps the raw script result. The task has no finish time yet, so it is not
        // listed among finished tasks.
        _result = scriptResult ?? throw new ArgumentNullException(nameof(scriptResult));
        _modifiedDateTime = DateTime.Now;
        _state = AsyncTaskState.Finalizing;
    }

    /// <summary>
    /// Помечает асинхронную задачу как уже завершенную.
    /// </summary>
    /// <param name="content">Результат в бинарном представлении.</param>
    /// <param name="contentFileName">Имя файла с сохранённым результатом.</param>
    /// <exception cref="ArgumentNullException"><paramref name="content"/> или <paramref name="contentFileName"/> равен <see langword="null"/>.</exception>
    public virtual void MarkAsCompleted(byte[] content, string contentFileName)
    {
        _serverReportFileContent = content ?? throw new ArgumentNullException(nameof(content));
        _serverReportFileName = contentFileName ?? throw new ArgumentNullException(nameof(contentFileName));
        _modifiedDateTime = DateTime.Now;
        // Finish and modified times share one instant, so the finish time equals the last
        // modification.
        _finishDateTime = _modifiedDateTime;
        _state = AsyncTaskState.Completed;
    }

    /// <summary>
    /// Помечает асинхронную задачу как не выполненную из-за неисправностей.
    /// </summary>
    /// <param name="errorCode">Код ошибки.</param>
    /// <param name="errorMessage">Описание ошибки.</param>
    public virtual void MarkAsFailed(string errorCode, string errorMessage)
    {
        // errorCode may be null; only the message is required.
        _errorCode = errorCode;
        _errorMessage = errorMessage ?? throw new ArgumentNullException(nameof(errorMessage));
        _modifiedDateTime = DateTime.Now;
        _finishDateTime = _modifiedDateTime;
        _state = AsyncTaskState.Failed;
    }

    /// <summary>
    /// Отменяет выполнение задачи.
    /// </summary>
    /// <exception cref="InvalidOperationException">Отменяет выполнение задачи или можно только если её состояние является ожидающей или выполняется.</exception>
    public virtual void MarkAsCancelled()
    {
        // This check runs before any field changes, so a refused cancel leaves the task as it was.
        var result = CanCancel();

        if (result.IsFailure)
        {
            throw new InvalidOperationException(result.Error);
        }

        _modifiedDateTime = DateTime.Now;
        _finishDateTime = _modifiedDateTime;
        _state = AsyncTaskState.Cancelled;
    }
}

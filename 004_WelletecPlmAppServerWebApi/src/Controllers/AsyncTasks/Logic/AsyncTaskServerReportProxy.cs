/*
 * Stands in for a server report async task. Every property and state-change method delegates to
 * the wrapped subject, so changes made through the proxy land on the subject, which Subject
 * exposes. Only ServerReportFileContent adds behaviour: it falls back to the gateway and keeps
 * what it reads in _loadedFileContent.
 */
using Welletec.Plm.AppServer.WebApi.Controllers.DisplayOptions.Logic.Common;
using Welletec.Plm.AppServer.WebApi.Controllers.Reports.Logic;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Wraps a server report task read from storage and forwards every member to it. The one added
/// behaviour: the report file, which the task row does not carry, is read from the gateway on
/// first access.
/// </summary>
public sealed class AsyncTaskServerReportProxy : AsyncTaskServerReport, IEntityProxy<AsyncTaskServerReport, long>
{
    private readonly AsyncTaskServerReport _subject;
    private readonly IAsyncTaskGateway _asyncTaskGateway;
    /// <summary>
    /// Holds the file read from the gateway and stays null until the first read. A null result is
    /// not remembered, so the next access asks the gateway again.
    /// </summary>
    private byte[] _loadedFileContent;

    public AsyncTaskServerReport Subject => _subject;

    public AsyncTaskServerReportProxy(AsyncTaskServerReport subject, IAsyncTaskGateway asyncTaskGateway)
    {
        // Null arguments throw here, so the forwarding members never meet a null subject or
        // gateway.
        _subject = subject ?? throw new ArgumentNullException(nameof(subject));
        _asyncTaskGateway = asyncTaskGateway ?? throw new ArgumentNullException(nameof(asyncTaskGateway));
    }

    /// <summary>
    /// Id is also the key the proxy passes to the gateway when it reads the file.
    /// </summary>
    public override long Id => _subject.Id;

    public override string DisplayInfo => _subject.DisplayInfo;

    public override string Result => _subject.Result;

    public override AsyncTaskCategory Category => _subject.Category;

    public override DateTime StartDateTime => _subject.StartDateTime;

    public override DateTime ModifiedDateTime => _subject.ModifiedDateTime;

    public override DateTime? FinishDateTime => _subject.FinishDateTime;

    public override string ErrorCode => _subject.ErrorCode;

    public override string ErrorMessage => _subject.ErrorMessage;

    public override string ExternalServiceId => _subject.ExternalServiceId;

    public override AsyncTaskExternalServiceType ExternalServiceType => _subject.ExternalServiceType;

    public override AsyncTaskState State => _subject.State;

    public override int ServerReportId => _subject.ServerReportId;

    public override ServerReportExportFormat ServerReportExportFormat => _subject.ServerReportExportFormat;

    public override string ServerReportFileName => _subject.ServerReportFileName;

    /// <summary>
    /// The content set by MarkAsCompleted wins; otherwise the stored file is read once.
    /// </summary>
    public override byte[] ServerReportFileContent =>
        _subject.ServerReportFileContent ?? (_loadedFileContent ??= _asyncTaskGateway.GetServerReportAsyncTaskResult(Id));

    /// <summary>
    /// Written with its namespace because, inside this class, the bare name Result refers to the
    /// string property.
    /// </summary>
    public override CSharpFunctionalExtensions.Result CanCancel() => _subject.CanCancel();

    public override void MarkAsPendingGSSResult(Guid scriptBatchGuid) => _subject.MarkAsPendingGSSResult(scriptBatchGuid);

    public override void MarkAsGeneratedServerReport(string scriptResult) => _subject.MarkAsGeneratedServerReport(scriptResult);

    /// <summary>
    /// After this call the subject holds the content, so ServerReportFileContent returns it without
    /// reading the gateway.
    /// </summary>
    public override void MarkAsCompleted(byte[] content, string contentFileName) => _subject.MarkAsCompleted(content, contentFileName);

    public override void MarkAsFailed(string errorCode, string errorMessage) => _subject.MarkAsFailed(errorCode, errorMessage);

    public override void MarkAsCancelled() => _subject.MarkAsCancelled();
}

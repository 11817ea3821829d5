/*
 * Serves the async-task gateway interface by forwarding each supported call straight to the
 * database connection service, always naming the one database given at construction. Reads and
 * state changes that need no session pass through with the stored name as the first argument. The
 * calls that need a session throw NotImplementedException before touching the database. A caller
 * on the callback path can read tasks, move one to Finalizing, store a report result, finish a
 * conversion, mark a failure or delete a task, and nothing more.
 */
using Welletec.Plm.AppServer.WebApi.BackgroundServices;

namespace Welletec.Plm.AppServer.WebApi.Controllers.AsyncTasks.Logic;

/// <summary>
/// Реализация <see cref="IAsyncTaskGateway"/> над базой данных с указанным именем, for calls that
/// come without a session (the script service's callback). It reads tasks of all users and moves
/// them on from Processing; starting, cancelling and reading a stored report file need the session
/// and throw NotImplementedException here.
/// </summary>
public sealed class DatabaseAsyncTaskGateway : IAsyncTaskGateway
{
    private readonly IDatabaseConnectionService _databaseConnectionService;
    /// <summary>
    /// Database name bound for the life of the gateway; every forwarded call passes it first, so
    /// one instance never reaches another database.
    /// </summary>
    private readonly string _databaseName;

    /// <exception cref="ArgumentNullException">Если <paramref name="databaseConnectionService"/> или <paramref name="databaseName"/> не указаны</exception>
    public DatabaseAsyncTaskGateway(IDatabaseConnectionService databaseConnectionService, string databaseName)
    {
        _databaseConnectionService = databaseConnectionService ?? throw new ArgumentNullException(nameof(databaseConnectionService));
        _databaseName = databaseName ?? throw new ArgumentNullException(nameof(databaseName));
    }

    /// <summary>
    /// A null id or state is sent to the service as -1; externalServiceId is passed through
    /// unchanged, including null.
    /// </summary>
    public IReadOnlyList<AsyncTaskServerReportDao> GetServerReportAsyncTasks(long? id, int? stateId, string externalServiceId) =>
        _databaseConnectionService.GetServerReportAsyncTasks(_databaseName, id ?? -1, stateId ?? -1, externalServiceId, true);

    /// <summary>
    /// Same mapping as the report query, with two further arguments passed as null.
    /// </summary>
    public IReadOnlyList<AsyncTaskBackgroundConversionDao> GetBackgroundConversionAsyncTasks(long? id, int? stateId, string externalServiceId) =>
        _databaseConnectionService.GetBackgroundConversionAsyncTasks(_databaseName, id ?? -1, stateId ?? -1, externalServiceId, null, null, true);

    public long CreateServerReportAsyncTask(string displayName, int serverReportId, int serverReportExportFormatId, DateTime startDateTime) =>
        throw new NotImplementedException("Метод CreateServerReportAsyncTask не поддерживается при прямом доступе к базе данных");

    public long CreateBackgroundConversionAsyncTask(string displayInfo, DateTime startDateTime) =>
        throw new NotImplementedException("Метод CreateBackgroundConversionAsyncTask не поддерживается при прямом доступе к базе данных");

    public void MarkAsyncTaskAsProcessing(long id, string scriptBatchGuid, int externalServiceTypeId, DateTime modifiedDateTime) =>
        throw new NotImplementedException("Метод MarkAsyncTaskAsProcessing не поддерживается при прямом доступе к базе данных");

    public void MarkAsyncTaskAsFinalizing(long id, string scriptResult, DateTime modifiedDateTime) =>
        _databaseConnectionService.MarkAsyncTaskAsFinalizing(_databaseName, id, scriptResult, modifiedDateTime);

    /// <summary>
    /// The size argument is taken from content.LongLength, so a null content fails with
    /// NullReferenceException before the service is reached.
    /// </summary>
    public void SaveServerReportAsyncTaskResult(long id, byte[] content, string contentFileName, DateTime finishDateTime) =>
        _databaseConnectionService.SaveServerReportAsyncTaskResult(_databaseName, id, content, content.LongLength, contentFileName, finishDateTime);

    public void FinishBackgroundConversionAsyncTask(long id, DateTime finishDateTime) =>
        _databaseConnectionService.FinishBackgroundConversionAsyncTask(_databaseName, id, finishDateTime);

    public void MarkAsyncTaskAsFailed(long id, string errorCode, string errorMessage, DateTime finishDateTime) =>
        _databaseConnectionService.MarkAsyncTaskAsFailed(_databaseName, id, errorCode, errorMessage, finishDateTime);

    public void MarkAsyncTaskAsCancelled(long id, DateTime finishDateTime) =>
        throw new NotImplementedException("Метод MarkAsyncTaskAsCancelled не поддерживается при прямом доступе к базе данных");

    public void DeleteAsyncTask(long id) =>
        _databaseConnectionService.DeleteAsyncTask(_databaseName, id);

    /// <summary>
    /// Throws like the other session-bound calls: a report result can be written through this
    /// gateway but not read back.
    /// </summary>
    public byte[] GetServerReportAsyncTaskResult(long id) =>
        throw new NotImplementedException("Метод GetServerReportAsyncTaskResult не поддерживается при прямом доступе к базе данных");
}

using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ServerAutomation
{
    /// <summary>
    /// Async tasks of the session's database. A taskId or taskState of -1 and a null
    /// externalServiceId select every task.
    /// </summary>
    [ServiceContract]
    public interface IInternalAsyncTasksContract
    {
        [OperationContract]
        TableResult AsyncTasks_GetServerReportAsyncTasks(long taskId, int taskState, string externalServiceId, bool forAllUsers);

        [OperationContract]
        TableResult AsyncTasks_GetBackgroundConversionAsyncTasks(long taskId, int taskState, string externalServiceId,
            DateTime? startDateTime, DateTime? finishDateTime, bool forAllUsers);
    }
}

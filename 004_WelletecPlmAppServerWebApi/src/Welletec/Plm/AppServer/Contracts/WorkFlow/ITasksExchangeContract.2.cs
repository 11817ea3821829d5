/*
 * Defines a WCF contract that records an exchange of a task and reads or sets task GUIDs. Each
 * call pairs a task id with an integer task type; GetInfoAboutTaskGUID looks a task up by GUID
 * alone.
 */
using System;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface ITasksExchangeContract
    {
        [OperationContract]
        void FixedExchangeTask(Int32 taskId, Int32 TaskType, String stFileName, String ToDep, String FromDep, Int32 SwapType);     

        [OperationContract]
        TableResult GetInfoAboutTaskGUID(String GUID);

        [OperationContract]
        TableResult GetInfoExchangeTask(Int32 taskId, Int32 TaskType); 
        
        [OperationContract]
        TableResult GetTaskGUID(Int32 taskId, Int32 TaskType);
                
        [OperationContract]
        void UpdateGUIDTask(Int32 taskId, String GUID, Int32 TaskType);
    }
}

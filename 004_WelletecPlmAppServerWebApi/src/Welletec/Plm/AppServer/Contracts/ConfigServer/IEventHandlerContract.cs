/*
 * Declares the WCF operations that manage event handlers. A handler record has a name, file name,
 * timestamp, class id and content. A separate binding attaches a handler to an event with a
 * timeout and a status.
 */
using System;
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Отвечает за обработчики событий.
    /// </summary>
    [ServiceContract]
    public interface IEventHandlerContract
    {
        /// <summary>
        /// Exposed to clients under the name Config_DeleteEventHandler. It takes a binding id
        /// (inEhId), whereas DeleteHandler takes a handler id.
        /// </summary>
        [OperationContract(Name = "Config_DeleteEventHandler")]
        object DeleteEventHandler(int inEhId);
        [OperationContract()]
        object DeleteHandler(int inHandlerId);
        [OperationContract()]
        TableResult GetEventHandlersList();
        [OperationContract()]
        TableResult GetEventHandlersListAll();
        [OperationContract()]
        TableResult GetEventsList();
        [OperationContract()]
        TableResult GetHandlerContent(int inHandlerId);
        [OperationContract()]
        TableResult GetHandlersList();
        [OperationContract()]
        object NewEventHandler(int inEventId, int inHandlerId, int inTimeOut, sbyte inStatus);
        [OperationContract()]
        object NewHandler(string stHandlerName, string stFileName, DateTime dtLastModified, string stCLSID, object imFileContent);
        [OperationContract()]
        object UpdateEventHandler(int inEhId, int inEventId, int inHandlerId, int inTimeOut, sbyte inStatus);
        /// <summary>
        /// UpdateHandler takes every field NewHandler takes, plus the id. UpdateHandlerName is the
        /// operation that takes only a name.
        /// </summary>
        [OperationContract()]
        object UpdateHandler(int inHandlerId, string stHandlerName, string stFileName, DateTime dtLastModified, string stCLSID, object imFileContent);
        [OperationContract()]
        object UpdateHandlerName(int inHandlerId, string stHandlerName);
    }
}

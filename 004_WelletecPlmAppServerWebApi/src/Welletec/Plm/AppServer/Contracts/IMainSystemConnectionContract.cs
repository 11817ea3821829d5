/*
 * Declares the WCF operations for connecting to a database and managing the session. It lists
 * databases, connects with the current identity, with given credentials, as another user or with a
 * ticket, and switches between databases. It also exposes read-only session facts such as base,
 * user, format and versions as properties whose getters are service operations. Packet-style data
 * is read with GetNextPacket while IsRemainedData reports whether more is left. Further operations
 * close, clone and impersonate sessions.
 */
using System.Data.Common;
using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface IMainSystemConnectionContract
    {
        /// <summary>
        /// errCode and errMsg are ref parameters, so WCF sends them in the request and returns
        /// their new values in the reply; the attribute names these same two parameters.
        /// </summary>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        object GetDBList(ref object errCode, ref object errMsg);

        /// <summary>
        /// ConnectToDB and ConnectToDBEx carry ComExportComPlusImpersonate, while ChangeDB and
        /// ConnectToDBAsUser do not.
        /// </summary>
        [OperationContract]
        [ComExportComPlusImpersonate]
        object ConnectToDB(string stDBName);

        [OperationContract]
        object ChangeDB(string stDBName);

        [OperationContract]
        [ComExportComPlusImpersonate]
        object ConnectToDBEx(string stDBName, string stUser, string stPassword);

        /// <summary>
        /// Same credentials as ConnectToDBEx, plus the name of the user to act as.
        /// </summary>
        [OperationContract]
        object ConnectToDBAsUser(string stDBName, string stUser, string stPassword, string stImpersonatedUser);

        [OperationContract]
        void ConnectToDBAuthTicket(byte[] ticket);

        [OperationContract]
        object CheckDBVersion();

        /// <summary>
        /// OperationContract on a property getter turns the accessor into a service operation,
        /// named get_Impersonate by default.
        /// </summary>
        object Impersonate { [OperationContract] get; }
        string CurrentBase { [OperationContract] get; }

        [OperationContract]
        void SetFormat(string stFormat);

        /// <summary>
        /// CurrentFormat is read here, while SetFormat above is the matching write operation.
        /// </summary>
        object CurrentFormat { [OperationContract] get; }
        object CurrentUser { [OperationContract] get; }
        object ApplicationVersion { [OperationContract] get; }
        [OperationContract]
        object GetLayoutPath();
        string CurrentDBMS { [OperationContract] get; }

        [OperationContract]
        object GetDBMSKind(string stDBName);

        string VersionInfo { [OperationContract] get; }

        /// <summary>
        /// The address of this server and the current session's id (a Guid string), handed to outside services that call back.
        /// </summary>
        string CurrentServerAddress { [OperationContract] get; }
        string CurrentSession { [OperationContract] get; }

        [OperationContract]
        object GetTemplatePath();

        [OperationContract]
        void SetWorkMode(string stMode, bool boEnabled);

        /// <summary>
        /// GetNextPacket and IsRemainedData work together: the caller repeats GetNextPacket while
        /// IsRemainedData reports data left.
        /// </summary>
        [OperationContract]
        TableResult GetNextPacket();

        object IsRemainedData { [OperationContract] get; }
        object IsAdmin { [OperationContract] get; }

        [OperationContract]
        void StartWork();
        /// <summary>
        /// Both accessors are operations, so the value can be read through get_EventProcessingState
        /// and written through set_EventProcessingState.
        /// </summary>
        int EventProcessingState { [OperationContract] get; [OperationContract] set; }
        string AppServerName { [OperationContract] get; }
        string AppServerDomainName { [OperationContract] get; }

        [OperationContract]
        TableResult GetConnectionOptions();

        [OperationContract]
        TableResult GetSessionsInfo();

        /// <summary>
        /// GetDbList2 and GetDBList differ only in letter case, so they are two separate
        /// operations.
        /// </summary>
        [OperationContract]
        object GetDbList2();

        [OperationContract]
        string GetServerStatus();

        [ComExportIgnore]
        [OperationContract]
        void CloseSession();

        /// <summary>
        /// Returns a string, while CloseSession takes none and returns nothing.
        /// </summary>
        [OperationContract]
        string CloneSession();

        /// <summary>
        /// Takes only a user name and returns a string.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        string ImpersonateAs(string username);

        [ComExportIgnore]
        [OperationContract]
        void ClearAllPools();
    }
}

/*
 * Declares a WCF contract for connecting to a named database and reading session details. Three
 * members are read-only properties whose getters are exposed as operations. Three operations are
 * given wire names with a WF prefix, so their wire names differ from their C# method names.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.WorkFlow
{
    [ServiceContract]
    public interface IConnectionContract
    {
        [OperationContract(Name = "WFConnectToDB")]
        [ComExportComPlusImpersonate]
        void ConnectToDB(string stDBName, string stUser, string stPasword);

        [OperationContract]
        [ComExportComPlusImpersonate]
        void ConnectWorkFlowOnDBEx(string stDBName, string stIPAddress, string stUserName, string stUserPassword);

        /// <summary>
        /// OperationContract on the get accessor exposes it as an operation named after the
        /// accessor method. Every property read is therefore a service call.
        /// </summary>
        string ComputerName { [OperationContract] get; }

        string CurrentDataBase { [OperationContract] get; }

        int CurrentUserID { [OperationContract] get; }

        [OperationContract]
        TableResult GetDBConnectInfo();

        [OperationContract]
        [ComExportNoError]
        object GetSPVersion();

        [OperationContract]
        [ComExportNoError]
        void SenDbListForPgi(object vaData);

        [OperationContract]
        [ComExportNoError]
        void SendDbList(object vaData);

        /// <summary>
        /// PropName and the result are typed object, so the data contract serializer must know the
        /// runtime types of the values passed.
        /// </summary>
        [OperationContract(Name = "WFSetProps")]
        object SetProps(string PropName, object PropValue);

        [OperationContract]
        [ComExportNoError]
        void SetCurrentRoleName(string stRoleName);

        /// <summary>
        /// stRoleName - role_name
        /// stFullName - full_name
        /// stDescropt - descript
        /// </summary>
        [OperationContract(Name = "WFGetInfoAboutCurrentUser")]
        TableResult GetInfoAboutCurrentUser();

        [OperationContract]
        TableResult GetAuditDBList();

        [OperationContract]
        void SetAuditDbList(object vaData);

        [OperationContract]
        [ComExportNoError]
        void SetResultDLLFunction(string stResult);
    }

}

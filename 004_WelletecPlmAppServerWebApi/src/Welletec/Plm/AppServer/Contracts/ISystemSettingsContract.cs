/*
 * Declares the WCF operations for named system settings stored as raw byte arrays: list the names,
 * read or write one by name, and rename it.
 */
using Welletec.Plm.AppServer.Contracts.Attributes;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    [ServiceContract]
    public interface ISystemSettingsContract
    {
        [OperationContract]
        TableResult GetSystemSettingsList();

        [OperationContract]
        byte[] GetSystemSettings(string stName);

        [OperationContract]
        void SetSystemSettings(string stName, byte[] Settings);

        [OperationContract]
        void SetSystemSettingName(string stOldName, string stNewName);
    }
}

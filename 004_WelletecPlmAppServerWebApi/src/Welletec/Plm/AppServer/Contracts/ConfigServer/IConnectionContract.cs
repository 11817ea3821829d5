using Welletec.Plm.AppServer.Contracts.Core;
using System.Data;
 using System.ServiceModel; 



namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    /// <summary>
    /// Connection, initialisation and database-wide settings for the configuration server.
    /// </summary>
    [ServiceContract]
    public interface IConnectionContract
    {
        /// <summary>
        /// Returns object so the result can pass through the COM-style callers as an untyped value.
        /// </summary>
        [OperationContract()]
        object ClearDbData();
        /// <summary>
        /// Удаление всей информации о пользователях, типах, атрибутах и таблицах.Используется перед загрузкой системных данных.
        /// </summary>
        [OperationContract()]
        object ClearDbMetaData();
        /// <summary>
        /// Установление соединения с БД.
        /// </summary>
        [OperationContract(Name = "Config_ConnectToDBEx"), ComExportComPlusImpersonate]
        object ConnectToDBEx(string stDBName, string stUser, string stPasswd);
        /// <summary>
        /// Прерывание соединения с БД.
        /// </summary>
        [OperationContract()]
        object DeInit();
        /// <summary>
        /// Получить список доступных БД.
        /// </summary>
        [OperationContract(Name = "Config_GetDBList")]
        object GetDBList();
        /// <summary>
        /// Получить настройки БД.
        /// </summary>
        [OperationContract()]
        TableResult GetDbProperties(int inGroup);
        /// <summary>
        /// Exposed under a separate wire name and kept out of COM export because it returns a
        /// DataTable rather than TableResult; GetDbProperties serves the same group for other
        /// callers.
        /// </summary>
        [OperationContract(Name = "Config_GetDatabaseProperties")]
        [ComExportIgnore] 
        System.Data.DataTable GetDatabaseProperties(int propertyGroup);
        /// <summary>
        /// Загружает данные из DatabaseTemplate.
        /// </summary>
        [OperationContract()]
        object Init();
        /// <summary>
        /// Property name and value are both passed as strings, so any typed value has to be written
        /// as text by the caller.
        /// </summary>
        [OperationContract()]
        void SetSignSettings(string stProperty, string stValue);
        /// <summary>
        /// Whether the signature setting may be changed; if not, error says why.
        /// </summary>
        [OperationContract()]
        bool CanSetSignSettings(string stProperty, out string error);
       
       
        #region properties
        /// <summary>
        /// Свойство только для чтения и записи.
        /// </summary>
        string OutputFormat { [OperationContract()] get; [OperationContract()] set;}
        /// <summary>
        /// Read-only properties get only a getter operation; those with an explicit Name keep a
        /// fixed wire name under the prefix used by the other prefixed operations.
        /// </summary>
        string CurrentBase { [OperationContract(Name = "Config_get_CurrentBase")] get;}
        int AdminNoDPC { [OperationContract()] get;}
        int UseSync { [OperationContract()] get; }
        int IsTSOD { [OperationContract()] get; }
        string ApplicationVersion { [OperationContract(Name = "Config_get_ApplicationVersion")] get; }
        /// <summary>
        /// Both accessors are separate operations, so a get and a following set are two calls with
        /// no lock between them.
        /// </summary>
        string TemplatePath { [OperationContract()] get; [OperationContract()] set; }
        int ServerType { [OperationContract()] get; }
        #endregion
    }
}

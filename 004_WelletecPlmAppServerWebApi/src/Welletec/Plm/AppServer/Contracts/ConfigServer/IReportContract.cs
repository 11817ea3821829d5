/*
 * Declares the WCF contract for report folders, reports, report parameters and templates, and the
 * stored procedure code behind reports. Reports are written two ways: UpdateReportEx returns an
 * object and passes the id as a ref object, while UpdateReportEx2 returns the id as an int.
 * Parameters are addressed by report id plus parameter id. Templates have their own create, update
 * and delete calls keyed by an int id, which CreateReportTemplate returns.
 */
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IReportContract
    {

        /// <summary>
        /// Вставка параметра-отчета
        /// </summary>
        [OperationContract]
        object CreateParameter(
            int inIdReport,
            string stParamName,
            string stParamHint,
            int inTypeParam,
            string stDefaultValue,
            string stMinValue,
            string stMaxValue,
            int inTypeControls,
            string stValueList);

        /// <summary>
        /// Удаляет папку отчетов
        /// </summary>
        [OperationContract(Name = "Config_DeleteFolder")]
        void DeleteFolder(int inId);

        /// <summary>
        /// Удаление параметра-отчета
        /// </summary>
        [OperationContract]
        void DeleteParameter(int inIdReport, int inId);

        /// <summary>
        /// Удаление отчета
        /// </summary>
        [OperationContract]
        void DeleteReport(int rep_id);

        /// <summary>
        /// The whole script travels as one string in the message and the result is an untyped
        /// object. Long scripts are therefore bounded only by the binding's message limits.
        /// </summary>
        [OperationContract]
        object ExecSQLScript(string Script);

        /// <summary>
        /// Возвращает список параметров-отчетов
        /// </summary>
        [OperationContract(Name = "Config_GetParameterList")]
        TableResult GetParameterList(int inIdReport);

        /// <summary>
        /// Procedure code is looked up by the same name and inDbCode pair that SetSQLCode takes as
        /// ProcName and inDbCode.
        /// </summary>
        [OperationContract]
        TableResult GetProcCode(
            string stProcName,
            int inDbCode);

        /// <summary>
        /// Возвращает детальную информацию об отчете
        /// </summary>
        [OperationContract(Name = "Config_GetReportProperties")]
        TableResult GetReportProperties(int inIdReport);

        /// <summary>
        /// Получить отчеты и папки с отчетами
        /// </summary>
        [OperationContract(Name = "Config_GetReportsAndFolders")]
        TableResult GetReportsAndFolders(int inId);

        [OperationContract]
        TableResult GetRepProcList();

        /// <summary>
        /// Создает новую папку отчетов
        /// </summary>
        [OperationContract]
        object NewFolder(string stFolderName, int inIdParent);

        /// <summary>
        /// Переименовывает папку отчетов
        /// </summary>
        [OperationContract(Name = "Config_RenameFolder")]
        void RenameFolder(int inId, string stFolderName);

        /// <summary>
        /// Takes only a procedure name, with no report id, and returns an untyped object.
        /// </summary>
        [OperationContract]
        object SetGrantOnReport(string stProcName);

        /// <summary>
        /// Изменение параметра-отчета
        /// </summary>
        [OperationContract]
        void SetParameter(int inIdReport, int inId, string stParamName, string stParamHint,
            int inTypeParam, string stDefaultValue, string stMinValue, string stMaxValue,
            int inTypeControls, string stValueList);

        /// <summary>
        /// Установка позиции параметра
        /// </summary>
        [OperationContract]
        void SetParameterRange(int inIdReport, int inId, int inPosition);

        /// <summary>
        /// Counterpart of GetProcCode: ProcName and inDbCode select the code, and Script supplies
        /// its text as one string.
        /// </summary>
        [OperationContract]
        object SetSQLCode(string ProcName, int inDbCode, string Script);

        /// <summary>
        /// Создание/модификация отчета
        /// </summary>
        [OperationContract]
        object UpdateReportEx(
            int rep_id,
            int inIdFolder,
            string stReportName,
            string stReportHint,
            int inUsed,
            int inTypeReport,
            string stProcName,
            string stFileName,
            ref object id);

        /// <summary>
        /// Создание (id = -1) или модификация отчета с шаблоном; возвращает идентификатор отчета
        /// </summary>
        [OperationContract]
        int UpdateReportEx2(int id, int folderId, string name, string description, int objectType, int reportType,
            string reportProcName, string templName, string templFile, string templPath, string templType,
            string templDescription, string scriptGuid, string archiveGuid);

        /// <summary>
        /// Шаблоны отчетов (-1 - все)
        /// </summary>
        [OperationContract]
        TableResult GetReportTemplatesInfo(int reportTemplateId);

        /// <summary>
        /// Takes the same six fields as UpdateReportTemplate except the id, which it returns
        /// instead. That returned id is what UpdateReportTemplate and DeleteReportTemplate later
        /// expect.
        /// </summary>
        [OperationContract]
        int CreateReportTemplate(string name, string type, string fileName, string filePath, string archiveGuid, string description);

        [OperationContract]
        void UpdateReportTemplate(int id, string name, string type, string fileName, string filePath, string archiveGuid, string description);

        [OperationContract]
        void DeleteReportTemplate(int id);
    }
}

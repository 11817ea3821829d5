using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.Core;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// The doc comments in this file sit between an attribute and its method.
    /// </summary>
    [ServiceContract]
    public interface IReportContract
    {
        /// <summary>
        /// This returns object, so the value crosses WCF only if it is a primitive or known type.
        /// </summary>
        [OperationContract]
        object NewTemplate(string stTemplateName, bool boIsLocal);

        [OperationContract]
        /// <summary>
        /// Удалить шаблон отчета
        /// </summary>
        /// <param name="inIdTemplate">Id шаблона</param>
        void DelTemplate(int inIdTemplate);

        [OperationContract]
        /// <summary>
        /// Получить информацию о запросе
        /// </summary>
        TableResult GetInfoAboutQuery(int inIdQuery, int inMode);

        [OperationContract]
        /// <summary>
        /// Получить информацию о шаблоне
        /// </summary>
        TableResult GetInfoAboutTemplate(int inIdTemlate, int inMode);

        [OperationContract]
        /// <summary>
        /// Обновить запрос
        /// </summary>
        void UpQuery(int inIdQuery, // -1 - это признак добавления
            int inIdNewQuery, string stNewQueryName, string stNewProcName);

        [OperationContract]
        /// <summary>
        /// Обновить шаблон
        /// </summary>
        void UpTemplate(
            int inIdTemplate, // -1 - это признак добавления
            string stNewTemplateName, bool boIsLocal,
            bool boAddContent, byte[] vaContent, bool boClearContent
            );

        /// <summary>
        /// One method both adds and removes the binding, chosen by boBind.
        /// </summary>
        [OperationContract]
        /// <summary>
        /// Связать шаблон с запросом
        /// </summary>
        /// <param name="inIdQuery">Id запроса</param>
        /// <param name="inIdTemplate">Id шаблона</param>
        /// <param name="boBind">True - если связать
        /// False - если удалить связь</param>
        void BindReportTemplate(int inIdQuery, int inIdTemplate, bool boBind);

        /// <summary>
        /// In this contract, only GetReport carries InWebApi. vaObjectList is an object, so a
        /// caller must send a WCF-serializable value such as the described string.
        /// </summary>
        [InWebApi]
        [OperationContract]
        /// <summary>
        /// Сформировать отчет
        /// </summary>
        /// <param name="stReportName">Полное имя запроса с разделителем "." или
        /// c Id запроса</param>
        /// <param name="vaObjectList">Список объектов в виде строк - "id1;id2;..."</param>
        /// <param name="vaParams">Заначения параметров в переменных типа Variant-Массив на ином клиенте
        /// В виде строки - "sitetName;documentName"</param>
        /// <returns>Результат выполнения запроса</returns>
        TableResult GetReport(string stReportName, object vaObjectList, string stParams);

        /// <summary>
        /// The listed columns are the reply's shape. Clients reading by column name depend on them.
        /// </summary>
        [OperationContract]
        /// <summary>
        /// Получить описание директорий и отчетов
        /// </summary>
        /// <param name="inIdFolder">
        /// id папки в которой будет осуществлятся выборка данных</param>
        /// <returns>Возвращает таблицу с колонками с описанием
        /// id_report; parent_id; name; description; image; is_set;
        /// priority; list_context; il; tip; predefine;
        /// is_change;
        /// </returns>
        TableResult GetReportsAndFolders(int inIdFolder);

        [OperationContract]
        TableResult GetReportProperties(int inIdReport);

        [OperationContract]
        TableResult GetParameterList(int inIdReport);

        [OperationContract]
        void NewFavReport(int inIdReport);

        [OperationContract]
        void DelFavReport(int inIdReport);
    }
}

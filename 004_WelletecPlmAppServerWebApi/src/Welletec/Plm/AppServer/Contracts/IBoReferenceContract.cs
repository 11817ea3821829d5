using System.ServiceModel;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    ///Интфейс для взаимодействия с элементами справочника.
    /// </summary>
    [ServiceContract]
    public interface IBoReferenceContract
    {
        /// <summary>
        ///Возвращает список единиц измерения для указанного отношения единиц измерения.
        /// </summary>
        /// <param name="stIdMeasure"> ИД отношения единиц измерения, для которого требуется
        /// получить список единиц измерения.</param>
        /// <returns>Список (имя, ИД), единиц измерения.</returns>
        [OperationContract]
        TableResult GetMUnitList( string stIdMeasure);

        /// <summary>
        ///Возвращает данные продукта с сервера справочников.
        /// </summary>
        /// <param name="stTypeName"> Тип объекта.</param>
        /// <param name="stLocation"> Числовое обозначение объекта.</param>
        /// <returns>XML-представление продукта в системе справочников.</returns>
        [OperationContract]
        object GetProductFromBO(string stTypeName, string stLocation);

        /// <summary>
        ///Выполняет синхронизацию данных с сервера справочников.
        /// </summary>
        /// <param name="stTypeName">Тип объекта.</param>
        /// <param name="stProductName">Наименование объекта.</param>
        /// <param name="stVersionNumber">Числовое обозначение объекта.</param>
        /// <param name="inIdVersion">Версия продукта.</param>
        /// <param name="inParams"> Дополнительные параметры: 1 — признак отмены блокировки, 2 — проверка на указание числового обозначения и типа.</param>
        /// <returns>XML-представление продукта в системе справочников.</returns>
        [OperationContract]
        object SyncBOData(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams);

        /// <summary>
        ///Преобразует значения свойств из одних единиц измерения в другие.
        /// </summary>
        /// <param name="vaValue">Исходное значение.</param>
        /// <param name="stIdUnit">ИД единицы измерения, из которой преобразуем.</param>
        /// <param name="stIdNewUnit">ИД единицы измерения, в которую преобразуем.</param>
        /// <returns>Преобразовааное значение.</returns>
        [OperationContract]
        object ConverseValue(object vaValue, string stIdUnit, string stIdNewUnit);

        /// <summary>
        /// Получает содержимое файла, прикреплённого к элементу справочника
        /// </summary>
        /// <param name="typeName">Тип объекта</param>
        /// <param name="location">Числовое обозначение</param>
        /// <returns>Ссылка на файл в БД</returns>
        [OperationContract]
        string PreviewBoObject(string typeName, string location);

        /// <summary>
        ///Возвращает информацию о версиях элемента справочника.
        /// </summary>
        /// <param name="type">Тип элемента справочника.</param>
        /// <param name="location">Числовое обозначение элемента справочника.</param>
        /// <returns>Сведения о версию элемента справочника.</returns>
        [OperationContract]
        TableResult GetBOVersions(string type, string location);

        /// <summary>
        /// Предпросмотр объекта внешней системы для версии (текст описания объекта).
        /// </summary>
        [OperationContract]
        string PreviewBoObjectForVersion(string typeName, string location, int versionId);

        [OperationContract]
        string PreviewBoObjectFromPolynom(string typeName, string location);

        [OperationContract]
        void ReferenceBOVersion(int versionId, int boTypeBindingRuleId, string objectLocation);

        [OperationContract]
        string GetIndependentAttr(string typeName, string attrName, string location);

        [OperationContract]
        string GetIndependentLinkAttr(string typeName, string attrName, string location);

        [OperationContract]
        bool SendLoodsmanDocuments(int versionId);

        [OperationContract]
        bool RemoveLoodsmanDocuments(int versionId);
    }
}

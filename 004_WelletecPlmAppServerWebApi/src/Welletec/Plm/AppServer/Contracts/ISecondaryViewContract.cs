using Welletec.Plm.AppServer.Contracts.Attributes;
using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using System.IO;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Several methods here are overloaded. WCF does not allow two operations with the same name in
    /// one contract, so every overload after the first needs an explicit Name.
    /// </summary>
    [ServiceContract]
    public interface ISecondaryViewContract
    {
        #region Методы из DCSecondaryView

        [OperationContract]
        /// <summary>
        /// Пометить/Перепометить вторичный вид как редактируемый/нередактируемый
        /// </summary>
        /// <param name="inIdDocument">Id документа</param>
        /// <param name="boLock">Флаг пометки префиксом</param>
        void SetViewLock(int inIdDocument, bool boLock);

        [OperationContract]
        /// <summary>
        /// Сохранить пометки
        /// </summary>
        /// <param name="inIdDocument">Id документа</param>
        void SaveAnnotates(int inIdDocument, bool boUnLock);

        [OperationContract]
        /// <summary>
        /// Получить файл аннотаций
        /// </summary>
        /// <param name="inIdDocument">Id документа</param>
        /// <returns>Содержит имя аннотации</returns>
        object GetAnnotationFile(int inIdDocument);

        [OperationContract]
        /// <summary>
        /// Получить имя файла вторичного вида
        /// </summary>
        /// <param name="inIdDocument">Id документа</param>
        /// <returns>Возвращаемый результат имя файла</returns>
        object GetSecondaryViewFileName(int inIdDocument);

        [OperationContract]
        /// <summary>
        /// Получить информацию о найденном файле вторичного вида
        /// </summary>
        /// <param name="inFileId">Файл документа</param>
        /// <returns>Возвращает id вторичного вида; id аннотации; id версии; file name; archive id; BU id;
        /// date; create author; modif author; state; is local</returns>
        object FindSecondaryView(int inFileId);

        [OperationContract]
        /// <summary>
        /// Удалить файл вторичного вида
        /// </summary>
        /// <param name="inIdDocument">Id документа</param>
        void DelSecondaryView(int inIdDocument);

        /// <summary>
        /// This keeps the default wire name SaveSecondaryView. The PdmSecondaryViewFile overload
        /// below must therefore use a different Name.
        /// </summary>
        [OperationContract]
        void SaveSecondaryView(int docId, string fileName);

        [OperationContract]
        int SaveMarkedSecondaryView(int docId, string fileName, string pattern);

        [OperationContract]
        /// <summary>
        /// Создание/разметка вторичного вида
        /// </summary>
        /// <param name="revisionId">id вида</param>
        /// <param name="pattern">Префикс пометки</param>
        void SetSecondaryViewMarkingBy(int revisionId, string pattern);

        [OperationContract]
        void SaveSecondaryViewEx(int docId, string fileName);

        [OperationContract]
        /// <summary>
        /// Удалить ссылку на данный файл вторичного вида (удаляется 1 история, привязанная к документу, 
        /// при этом сам файл может оставаться)
        /// </summary>
        ///<param name="docId"> Id документа(для которого показываются револьции)</param>
        ///  <param name="revisionId">Строчный идентификатор вида</param>
        void DelSecondaryViewRevision(int docId, int revisionId);

        [OperationContract]
        /// <summary>
        /// Получить историю изменений вторичного вида (файла)
        /// </summary>
        ///<param name="int docId">Id документа (для которого показываются ревизии)</param>
        /// <returns>Возвращает список ссылȹк на разные сохранения вида</returns>
        TableResult GetSecondaryViewRevisions(int docId);

        [OperationContract]
        /// <summary>
        /// Получить имя файла вторичного вида
        /// </summary>
        /// <param name="revisionId">Строчный id вторичного вида</param>
        /// <returns>Возвращает строку с именем файла</returns>
        string GetSecondaryViewRevisionFile(int revisionId);

        [OperationContract]
        void SaveAnnotationFile(int docId, string fileName);

        [OperationContract]
        /// <summary>
        /// Удалить файл аннотаций
        /// </summary>
        ///<param name="int docId">Id документа(для которого удаляется аннотация)</param>
        void DelAnnotation(int docId);
        #endregion

        [OperationContract]
        int GetViewLock(int docId);
        /// <summary>
        /// The three out values return in the reply message. Since they are typed object, they must
        /// be serializable.
        /// </summary>
        [OperationContract]
        object ExtractSV(int inIdDocument, out object stFileName, out object stFullFilePath, out object inSize);

        [OperationContract]
        TableResult ExtractSV2(int inIdDocument);

        [OperationContract]
        TableResult GetInfoAboutSecondaryViews(int[] ids);

        [OperationContract]
        void UpdateAnnotationFile(int revisionId, string filename);

        [OperationContract]
        string GetOccurrenceSecondaryViewFile(int occurrenceId);

        [OperationContract]
        TableResult GetBOPresentationFiles(int versionId, string presentationIds);

        #region получение вторичных видов

        [OperationContract]
        string GetLinkSecondaryViewFile(int linkId);

        #endregion

        #region Работа по новому

        /// <summary>
        /// Получить вторичный вид с аннотацией
        /// </summary>
        [ComExportIgnore, OperationContract(Name = "ISecondaryViewContract_" + nameof(GetRoot))]
        PdmSecondaryViewFile GetRoot(int documentId);

        /// <summary>
        /// Получить файл аннотации с вторичным видом
        /// </summary>
        [ComExportIgnore, OperationContract(Name = "ISecondaryViewContract_" + nameof(GetAnnotation))]
        PdmSecondaryViewFile GetAnnotation(int documentId);

        /// <summary>
        /// Получить ревизию вторичного вида с файлом(который может быть только вторичным видом, или вторичным видом с аннотацией)
        /// </summary>
        [ComExportIgnore, OperationContract(Name = "ISecondaryViewContract_" + nameof(GetRevision))]
        PdmSecondaryViewFile GetRevision(int revisionId);

        /// <summary>
        /// The "_Internal" name keeps this overload from clashing with SaveSecondaryView(int,
        /// string). Renaming it or dropping the Name breaks service loading.
        /// </summary>
        [ComExportIgnore, OperationContract(Name = nameof(SaveSecondaryView) + "_Internal")] //в COM старый метод скрыт
        void SaveSecondaryView(PdmSecondaryViewFile file);

        /// <summary>
        /// Сохраняет содержимое вторичного представления документа с его свойствами; возвращает запись файла.
        /// </summary>
        [ComExportIgnore, OperationContract(Name = nameof(SaveSecondaryView) + "_Content")]
        PdmSecondaryViewFile SaveSecondaryView(int docId, string fileName, FileProperties properties, System.IO.Stream content);

        /// <summary>
        /// This uses a distinct name for the same reason: the int-based overload already holds the
        /// default name.
        /// </summary>
        [ComExportIgnore, OperationContract(Name = nameof(SaveMarkedSecondaryView) + "_Internal")] //В COM скрыт старый метод
        int SaveMarkedSecondaryView(PdmSecondaryViewFile file, string pattern);

        /// <summary>
        /// The "_Internal" suffix separates this from SaveAnnotationFile(int, string), which holds
        /// the default name.
        /// </summary>
        [ComExportIgnore, OperationContract(Name = nameof(SaveAnnotationFile) + "_Internal")] //В COM скрыт старый метод
        void SaveAnnotationFile(PdmSecondaryViewFile file);

        /// <summary>
        /// The "_Internal" suffix separates this from UpdateAnnotationFile(int, string).
        /// </summary>
        [ComExportIgnore, OperationContract(Name = nameof(UpdateAnnotationFile) + "_Internal")] //В COM скрыт старый метод
        void UpdateAnnotationFile(PdmSecondaryViewFile file);

        /// <summary>
        /// Удалить всю аннотацию документа
        /// </summary>
        /// <param name="documentId">Id документа(для которого удаляется аннотация)</param>
        [ComExportIgnore]
        [OperationContract]
        void DeleteAnnotation(int documentId);

        /// <summary>
        /// These new delete methods use names different from DelSecondaryView and
        /// DelSecondaryViewRevision, so they need no explicit Name.
        /// </summary>
        [ComExportIgnore]
        [OperationContract]
        void DeleteSecondaryView(int documentId);

        [ComExportIgnore]
        [OperationContract]
        void DeleteSecondaryViewRevision(int documentId, int revisionId);

        /// <summary>
        /// The Name here equals the method name and is not prefixed like its neighbours. It is
        /// still unique because GetLinkSecondaryViewFile has a different name.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = nameof(GetLinkSecondaryView))]
        PdmSecondaryViewFile GetLinkSecondaryView(int linkId);

        /// <summary>
        /// Вторичный вид для связки по id связки
        /// </summary>
        /// <param name="inId">id Вторичного вида</param>
        [OperationContract(Name = "ISecondaryViewContract_" + nameof(GetLinkSecondaryViewById)), ComExportIgnore]
        PdmSecondaryViewFile GetLinkSecondaryViewById(int inId);

        /// <summary>
        /// Вторичные виды Представления
        /// </summary>
        [ComExportIgnore,
         OperationContract(Name = "ISecondaryViewContract_" + nameof(GetBoPresentation))]
        PdmSecondaryViewFile GetBoPresentation(int versionId, string presentation);

        /// <summary>
        /// This overload needs the "_ById" suffix because the other GetBoPresentation already holds
        /// "ISecondaryViewContract_GetBoPresentation".
        /// </summary>
        [ComExportIgnore,
         OperationContract(Name = "ISecondaryViewContract_" + nameof(GetBoPresentation) + "_ById")]
        PdmSecondaryViewFile GetBoPresentation(int inId);

        /// <summary>
        /// This keeps the default name, so the PdmSecondaryViewFile overload below is named
        /// "InsUpdAltView_Internal". The Save method after it has no OperationContract, so it is
        /// not a WCF operation.
        /// </summary>
        [OperationContract]
        int InsUpdAltView(int docId, string filename, int altViewNumb, int annotationNumb, System.DateTime dateOfCreate,
            string authorName, string authorFullName, string state, string pattern);

        /// <summary>
        /// Для обратной компатибельности с 7-ой версией
        /// </summary>
        [OperationContract(Name = nameof(InsUpdAltView) + "_Internal"), ComExportIgnore]
        int InsUpdAltView(PdmSecondaryViewFile file, int altViewNumb, int annotationNumb, System.DateTime dateOfCreate,
            string authorName, string authorFullName, string state, string pattern);

        /// <summary>
        /// новый метод для получения альтвью.
        /// Использовался для OCCT
        /// </summary>
        [ComExportIgnore]
        PdmSecondaryViewFile Save((int Id, string fileName, FileProperties props) inputView, Stream stream);

        #endregion
    }
}

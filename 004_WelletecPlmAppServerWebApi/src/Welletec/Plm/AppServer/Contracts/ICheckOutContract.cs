using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    ///Интерфейс, описывающий взаимодействие с сервером PDM Server при отладке объектов.
    /// </summary>
    [ServiceContract]
    public interface ICheckOutContract
    {
        /// <summary>
        /// Устанавливает набор посылаемых клиенту данных.
        /// </summary>
        /// <param name="stAccess"> Строка доступа. Полный формат: "database=ИМЯ БД|user=ИМЯ
        /// ПОЛЬЗОВАТЕЛЯ|username=КОД ПОЛЬЗОВАТЕЛЯ|context=КОНТЕКСТ|prjId=ПРОЕКТ|lang=ЯЗЫК".</param>
        [OperationContract]
        void SetAccess(string stAccess);

        /// <summary>
        /// Извлекает версионный объект из базы данных.
        /// </summary>
        /// <param name="stTypeName">Наименование типа объекта.</param>
        /// <param name="stProductName">Наименование продукта.</param>
        /// <param name="stVersionNumber">Числовое обозначение продукта.</param>
        /// <param name="inMode">Режим работы при извлечении (как интегральный объект, с метаданными).</param>
        /// <returns>Информация об извлеченном объекте.</returns>
        /// <remarks>Сохраняет текущий контекст извлеченных объектов (для дальнейшей долгосрочной работы с ними).</remarks>
        [OperationContract]
        object CheckOut(string stTypeName, string stProductName, string stVersionNumber, int inMode);

        /// <summary>
        /// Подключает текущий сеанс к указанному контексту.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        /// <returns>Список извлеченных объектов.</returns>
        [OperationContract]
        object ConnectToCheckOut(string stCheckOutName, string stDBName);

        /// <summary>
        /// Отключает указанный контекст от текущего сеанса.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        [OperationContract]
        void DisconnectCheckOut(string stCheckOutName, string stDBName);

        /// <summary>
        /// Записывает в базу данных изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        /// <param name="errCode"> Параметр, которому возвращается код ошибки (если метод не сработал все объекты откатывают изменения).
        /// Коды ошибки:
        /// 1001 - Ошибка при проверке объектов отладки(вынесения в документацию объектов с запланированными модификациями).
        /// 1002 - Ошибка при проверки объектов: привязан выпуск в состоянии обозначения истекшее состояние.
        /// 1003 - Ошибка при проверки объектов: запрещена сборка объекта входящего в выпуск в укомплектованном представлении.
        /// 1004 - Ошибка при проверки объектов: запрещено сборку объекта входящего в выпуск с изменениями в структурах.
        /// 1005 - Ошибка при проверки объектов: проверка на корректность конфигурации группы изменений и выпуска.
        /// 1006 - Ошибка при проверки объектов: Перемещения, переименования объектов на основе связей исключающих версий.
        /// 1007 - Ошибка при проверки объектов: Объект не может пренадлежать к версии.
        /// 1008 - Ошибка при проверки объектов: Проверка корректно установленных связей на объект.
        /// 1009 - Ошибка при проверки объектов: Проверка на существующих связей в новой версии.
        /// 1010 - Ошибка при проверки объектов: Сбитая иерархия и версии у файлов электронных документов.
        /// </param>
        /// <param name="errMsg">Параметр, в котором указывается текст ошибки (на языке пользователя).</param>
        /// <returns>
        /// Список  идентификаторов  объектов  требующих редактирования.
        /// </returns>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        TableResult SaveChanges(string stCheckOutName, string stDBName, out object errCode, out object errMsg);

        /// <summary>
        /// Отменяет изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        /// <returns>Список переименованных объектов (-1 - спец. значение для применения во всех сущностях соответствующие изменения).</returns>
        [OperationContract]
        object CancelCheckOut(string stCheckOutName, string stDBName);

        /// <summary>
        /// Проверяет корректность изменений указанного контекста и вносит их в метаинформацию контекста
        /// для дальнейшей проверки на сервере.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        /// <param name="errCode"> Параметр, которому возвращается код ошибки (если метод не сработал все объекты откатывают изменения).
        /// Коды ошибки:
        /// 1001 - Ошибка при проверке объектов отладки(вынесения в документацию объектов с запланированными модификациями).
        /// 1002 - Ошибка при проверки объектов: привязан выпуск в состоянии обозначения истекшее состояние.
        /// 1003 - Ошибка при проверки объектов: запрещена сборка объекта входящего в выпуск в укомплектованном представлении.
        /// 1004 - Ошибка при проверки объектов: запрещено сборку объекта входящего в выпуск с изменениями в структурах.
        /// 1005 - Ошибка при проверки объектов: проверка на корректность конфигурации группы изменений и выпуска.
        /// 1006 - Ошибка при проверки объектов: Перемещения, переименования объектов на основе связей исключающих версий.
        /// 1007 - Ошибка при проверки объектов: Объект не может пренадлежать к версии.
        /// 1008 - Ошибка при проверки объектов: Проверка корректно установленных связей на объект.
        /// 1009 - Ошибка при проверки объектов: Проверка на существующих связей в новой версии.
        /// 1010 - Ошибка при проверки объектов: Сбитая иерархия и версии у файлов электронных документов.
        /// </param>
        /// <param name="errMsg">Параметр, в котором указывается текст ошибки (на языке пользователя).</param>
        /// <returns>
        /// Список  идентификаторов  объектов  требующих редактирования.
        /// </returns>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        TableResult CheckIn(string stCheckOutName, string stDBName, out object errCode, out object errMsg);

        /// <summary>
        /// Has the same signature and error-code out parameters as CheckIn; it stays a separate
        /// operation because WCF does not allow two operations with the same name.
        /// </summary>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        TableResult CheckIn2(string stCheckOutName, string stDBName, out object errCode, out object errMsg);

        /// <summary>
        /// Определяет текущий контекст извлеченных объектов.
        /// </summary>
        object CurrentCheckOut { [OperationContract] get; }

        /// <summary>
        /// Изменяет комментарий контекста изменения.
        /// </summary>
        /// <param name="checkoutName">Имя контекста.</param>
        /// <param name="comment">Комментарий контекста изменения.</param>
        [OperationContract]
        void RenameCheckout(string checkoutName, string comment);

        /// <summary>
        /// Метод добавляет объект и зависимости в текущий контекст извлеченных  объектов.
        /// </summary>
        /// <param name="inIdVersion">ИД версии объекта.</param>
        /// <param name="boIsRoot">Признак, что объект корневой.</param>
        [OperationContract]
        void AddToCheckOut(int inIdVersion, bool boIsRoot);

        /// <summary>
        /// Снимает блокировку и отменяет перепись объекта базы данных.
        /// </summary>
        /// <param name="stTypeName">Наименование типа объекта.</param>
        /// <param name="stProductName">Наименование продукта.</param>
        /// <param name="stVersionNumber">Числовое обозначение продукта.</param>
        /// <param name="inIdVersion">Версия объекта.</param>
        /// <param name="inParams">Дополнительные параметры: (0 - отмена блокировки, мастер отладки; 1 -
        /// отмена перепись и блокировки; 2 - отмена блокировки элементов справочника CheckOut-ом; 3 - отмена
        /// блокировки моделей CheckOut-ом, 4 - отмена блокировки элементов справочника внесения изменений, 5 -
        /// отмена блокировки справочника единиц измерения внесения изменений; 6 - полный отбой объекта).
        /// </param>
        /// <returns>1 - перезагрузка состояния, 0 - ничего не делать.</returns>
        [OperationContract]
        object UnlockObject(string stTypeName, string stProductName, string stVersionNumber, int inIdVersion, int inParams);

        /// <summary>
        /// Возвращает перечень заблокированных объектов (или статистику такового перечня) текущего пользователя.
        /// </summary>
        /// <param name="inParams">Флаги (булевы): 1 - число заблокированных объектов, 2 - перечень
        /// заблокированных объектов.</param>
        /// <returns>Число заблокированных объектов и/или перечень заблокированных объектов.</returns>
        [OperationContract]
        TableResult GetLockedObjects(int inParams);

        /// <summary>
        /// Сохраняет изменения выбранных объектов в контексте извлеченных объектов.
        /// </summary>
        /// <param name="checkout">Имя контекста.</param>
        /// <param name="dbName">Имя базы данных.</param>
        /// <param name="keepLocked">Признак выполнения частичной операции (см. параметр options). При значении true
        /// частичная операция сохраняет выбранные объекты указанного контекста. При значении false частичная операция
        /// отменяет изменения выбранных объектов указанного контекста.</param>
        /// <param name="objectIds">Идентификаторы объектов.</param>
        /// <param name="options">Параметры операции (флаги).
        /// 1 - действия выполняются для связанных объектов; 2 - действия выполняются для объектов приложения; 3 -
        /// действия выполняются для связанных объектов объектов приложения; 4 - действия выполняются для измененных
        /// экземпляров, но не затрагивают связанные объекты; 5 - действия выполняются для измененных экземпляров и
        /// связанных с ними объектов; 6 - действия выполняются для изменённых экземпляров объектов приложения; 7 -
        /// действия выполняются для изменённых экземпляров объектов приложения и связанных с ними объектов приложения.
        /// </param>
        /// <param name="errCode">Код ошибки (если метод не сработал все объекты откатывают изменения).
        /// Коды ошибки:
        /// 1001 - Ошибка при проверке объектов отладки(вынесения в документацию объектов с запланированными модификациями).
        /// 1002 - Ошибка при проверки объектов: привязан выпуск в состоянии обозначения истекшее состояние.
        /// 1003 - Ошибка при проверки объектов: запрещена сборка объекта входящего в выпуск в укомплектованном представлении.
        /// 1004 - Ошибка при проверки объектов: запрещено сборку объекта входящего в выпуск с изменениями в структурах.
        /// 1005 - Ошибка при проверки объектов: проверка на корректность конфигурации группы изменений и выпуска.
        /// 1006 - Ошибка при проверки объектов: Перемещения, переименования объектов на основе связей исключающих версий.
        /// 1007 - Ошибка при проверки объектов: Объект не может пренадлежать к версии.
        /// 1008 - Ошибка при проверки объектов: Проверка корректно установленных связей на объект.
        /// 1009 - Ошибка при проверки объектов: Проверка на существующих связей в новой версии.
        /// 1010 - Ошибка при проверки объектов: Сбитая иерархия и версии у файлов электронных документов.
        /// </param>
        /// <param name="errMsg">Сообщение об ошибке.</param>
        /// <returns>
        /// Список  идентификаторов  объектов  требующих редактирования.
        /// </returns>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        TableResult PartialSaveChanges(string checkout, string dbName, bool keepLocked, int[] objectIds, int options, out object errCode, out object errMsg);

        /// <summary>
        /// A separate operation from SaveChanges with an identical signature, since WCF operation
        /// names must be unique. It reports errors through errCode and errMsg in the same way.
        /// </summary>
        [OperationContract]
        [ComExportErrorParameters("errCode", "errMsg")]
        TableResult SaveChanges2(string stCheckOutName, string stDBName, out object errCode, out object errMsg);

        /// <summary>
        /// Отменяет изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="stCheckOutName">Имя контекста.</param>
        /// <param name="stDBName">Имя базы данных.</param>
        /// <returns>Список переименованных объектов (CheckOut\CheckIn) (-1 - спец. значение для применения во всех сущностях соответствующие изменения).</returns>
        [OperationContract]
        object CancelCheckOut2(string stCheckOutName, string stDBName);

        /// <summary>
        /// Отменяет изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="database">База данных.</param>
        /// <param name="projectId">Программный код проекта.</param>
        /// <param name="keepContext">Признак сохранения контекста (см. описание метода CancelCheckOut).</param>
        /// <param name="affectedFiles">Список файлов, изменивших состояние после выполнения операции.</param>
        /// <returns>Истина — если операция успешно выполнена, иначе — ложь.</returns>
        [OperationContract]
        [ComExportIgnore]
        bool Cancel(string database, string projectId, bool keepContext, out List<PdmProjectFile> affectedFiles);

        /// <summary>
        /// ComExportIgnore keeps this operation out of the COM export while it stays callable over
        /// WCF.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        void CleanUp(ICollection<int> files);

        /// <summary>
        /// A separate web variant of CleanUp with the same argument shape, also hidden from the COM
        /// export.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        void CleanUpWeb(ICollection<int> files);

        /// <summary>
        /// The scope argument is a Flags enum, so Default (0) and Through can be combined as bits.
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        List<int> GetSavedObjects(string projectId, List<int> objects, CheckOutOptions scope);

        /// <summary>
        /// Возвращает список файлов в рамках проекта.
        /// </summary>
        /// <param name="projectId">Программный код проекта.</param>
        /// <returns>Список файлов проекта.</returns>
        [OperationContract(Name = "GetFilesFull")]
        [ComExportIgnore]
        List<PdmProjectFile> GetFiles(int projectId);

        /// <summary>
        /// Возвращает список файлов в рамках проекта.
        /// </summary>
        /// <param name="projectId">Программный код проекта.</param>
        /// <param name="documentIds">Программные коды документов.</param>
        /// <returns>Список файлов указанных объектов в проекте.</returns>
        [OperationContract(Name = "GetFilesPartial")]
        [ComExportIgnore]
        List<PdmProjectFile> GetFiles(int projectId, int[] documentIds);

        /// <summary>
        /// Возвращает список файлов, принадлежащих объектам, в состоянии которых можно перевести
        /// в указанное состояние.
        /// </summary>
        /// <param name="projectId">Программный код проекта.</param>
        /// <returns>Список файлов, принадлежащих объекту, в состоянии которых можно перевести в указанное
        /// состояние.</returns>
        [OperationContract]
        [ComExportIgnore]
        List<PdmProjectFile> GetModifiedFiles(int projectId);

        /// <summary>
        /// Возвращает список файлов, принадлежащих объектам, в состоянии которых можно перевести
        /// в указанное состояние.
        /// </summary>
        /// <param name="projectId">Программный код проекта.</param>
        /// <param name="documentIds">Программные коды документов.</param>
        /// <returns>Список файлов, принадлежащих объекту, в состоянии которых можно перевести в указанное
        /// состояние.</returns>
        [OperationContract(Name = "GetModifiedFilesPartial")]
        [ComExportIgnore]
        List<PdmProjectFile> GetModifiedFiles(int projectId, int[] documentIds);

        /// <summary>
        /// Проверяет корректность изменений указанного контекста и вносит их в метаинформацию контекста
        /// для дальнейшей проверки на сервере.
        /// Записывает в базу данных изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="database">База данных.</param>
        /// <param name="projectId">Программный код проекта.</param>
        /// <param name="files">Список файлов объектов в указанном контексте.</param>
        /// <param name="options">Флаги операции.</param>
        /// <returns>Список файлов, принадлежащих объекту в указанном контексте. Если данный список
        /// содержит один или более файлов, требуется вызывать операцию уже со своим списком файлов
        /// объекта. Данный список содержит файлы, которые были затронуты в ходе обработки.</returns>
        [OperationContract(Name = "SubmitFull")]
        [ComExportIgnore]
        List<PdmProjectFile> Submit(string database, string projectId, ICollection<int> files, ProjectSubmitOptions options);

        /// <summary>
        /// Проверяет корректность изменений указанного контекста и вносит их в метаинформацию контекста
        /// для дальнейшей проверки на сервере.
        /// Записывает в базу данных изменения контекста извлеченных объектов.
        /// </summary>
        /// <param name="database">База данных.</param>
        /// <param name="projectId">Программный код проекта.</param>
        /// <param name="objects">Список объектов на проверку.</param>
        /// <param name="files">Список файлов объектов в указанном контексте.</param>
        /// <param name="options">Флаги операции.</param>
        /// <returns>Список файлов, принадлежащих объекту в указанном контексте. Если данный список
        /// содержит один или более файлов, требуется вызывать операцию уже со своим списком файлов
        /// объекта. Данный список содержит файлы, которые были затронуты в ходе обработки.</returns>
        [OperationContract(Name = "SubmitPartial")]
        [ComExportIgnore]
        List<PdmProjectFile> Submit(string database, string projectId, ICollection<int> objects, ICollection<int> files, ProjectSubmitOptions options);

        /// <summary>
        /// Снимает с редактирования файлы (как будто текущие пользователи их не извлекали)
        /// </summary>
        [OperationContract]
        [ComExportIgnore]
        List<PdmProjectFile> Reset(int objectId, Scope scope);
    }
}

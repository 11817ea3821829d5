using Welletec.Plm.AppServer.Contracts.Core;
using Welletec.Plm.AppServer.Contracts.Models;
using System;
using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts
{
    /// <summary>
    /// Интерфейс для взаимодействия с элементами фразументированной загрузки
    /// </summary>
    [ServiceContract]
    public interface IDataExchangeContract
    {
        /// <summary>
        /// Запрос наличия метода
        /// </summary>
        /// <returns>Код наличия метода синхронизации (1 - метод импорта существует, 2 - метод существует)</returns>
        [OperationContract]
        int IsSyncExists();

        /// <summary>
        /// Удаляет указанный пакет из выгруженных
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        [OperationContract]
        void reDeleteExportPackage(int packageId);

        /// <summary>
        /// Вывод списка выгруженных пакетов
        /// </summary>
        /// <returns>Список выгруженных пакетов</returns>
        [OperationContract]
        TableResult reGetExportPackages();

        /// <summary>
        /// Вывод списка правил для заданной выгрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Список правил для заданной выгрузки</returns>
        [OperationContract]
        TableResult reGetExportRules(int packageId);

        /// <summary>
        /// Формирует новый единый пакет выгрузки
        /// </summary>
        /// <param name="packageName">Имя создаваемого пакета</param>
        /// <param name="packageType">Тип создаваемого пакета</param>
        /// <param name="fromDepartment">Подразделение источник</param>
        /// <param name="toDepartment">Подразделение назначение</param>
        /// <param name="comment">комментарий к создаваемому пакету</param>
        /// <returns>Идентификатор сформированного пакета выгрузки</returns>
        [OperationContract]
        int reCreateExportPackage(string packageName, string packageType, string fromDepartment, string toDepartment, string comment);

        /// <summary>
        /// Вывод таблицы сравнения групп и вариантов
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Таблица сравнения групп и вариантов</returns>
        [OperationContract]
        TableResult reCompareChangeGroupsAndVariants(int packageId);

        /// <summary>
        /// Вывод таблицы сравнения атрибутов объектов и связей в выгрузке и БД
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Таблица сравнения объектов и связей</returns>
        [OperationContract]
        TableResult reCompareObjsAttr(int packageId);

        /// <summary>
        /// Вывод таблицы сравнения файлов в выгрузке и БД
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Таблица сравнения обекьтов и связей</returns>
        [OperationContract]
        TableResult reCompareObjsFiles(int packageId);

        /// <summary>
        /// Изменяет имя экспортного пакета 
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="packageName">Новое имя пакета выгрузки</param>
        [OperationContract]
        void reRenameExportPackage(int packageId, string packageName);

        /// <summary>
        /// Изменяет флаг удаления файла в выгрузке
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта-владельца</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="fileLocalName">Локальное имя файла</param>
        /// <param name="isRemoved">Признак удаления файла</param>
        [OperationContract]
        void reUpdateExportFlag(int packageId, int objectId, string fileName, string fileLocalName, bool isRemoved);

        /// <summary>
        /// Выгружает объект в указанный пакет
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта</param>
        [OperationContract]
        void reExportObject(int packageId, int objectId);

        /// <summary>
        /// Вывод справочной информации о пакете
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Справочная информация о загрузке</returns>
        [OperationContract]
        TableResult reGetExportPackageContent(int packageId);
        /// <summary>
        /// Вывод таблицы состава пакета
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта выгрузки</param>
        /// <param name="lockId">Идентификатор текущей блокировки</param>
        /// <returns>Таблица состава пакета</returns>
        [OperationContract]
        TableResult reGetExportTree(int packageId, int objectId, int lockId);

        /// <summary>
        /// Вывод таблицы файлов объектов пакета
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта выгрузки</param>
        /// <returns>Таблица файлов объектов пакета</returns>
        [OperationContract]
        TableResult reGetExportFiles(int packageId, int objectId);

        /// <summary>
        /// Получение списка правил для выгрузки пакета
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Список правил для выгрузки пакета</returns>
        [OperationContract]
        TableResult reGetExportStates(int packageId);

        /// <summary>
        /// Сохранение списка правил и состояний для выгрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="isRecursive">Признак рекурсивной выгрузки</param>
        /// <param name="isUnLoadChangeGroups">Признак выгрузки групп изменений</param>
        /// <param name="ruleList">Список идентификаторов правил для выгрузки</param>
        /// <param name="stateList">Список идентификаторов состояний для выгрузки</param>
        [OperationContract]
        void reSetPackageQuery(int packageId, bool isRecursive, bool isUnLoadChangeGroups, string ruleList, string stateList);

        /// <summary>
        /// Вывод списка загруженных пакетов
        /// </summary>
        /// <returns>Список загруженных пакетов</returns>
        [OperationContract]
        TableResult reGetImportPackages();

        /// <summary>
        /// Удаление указанного пакета загрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        [OperationContract]
        void reDeleteImportPackage(int packageId);

        /// <summary>
        /// Вывод обобщенной информации о пакете загрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <returns>Обобщенная информация о пакете загрузки</returns>
        [OperationContract]
        TableResult reGetImportPackageContent(int packageId);

        /// <summary>
        /// Построение таблицы состава пакета загрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <param name="rootOnly">Признак вывода только корневого узла дерева</param>
        /// <returns>Таблица состава пакета загрузки</returns>
        [OperationContract]
        TableResult reGetImportTree(int packageId, bool rootOnly);

        /// <summary>
        /// Создает пакет загрузки и блокирует все объекты в нем, для последующего трагментированного разрешения конфликтов
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <returns>Информация о сформированном пакете загрузки</returns>
        /// <remarks> Информация о сформированном пакете загрузки содержит: 
        /// ID - идентификатор пакета, 
        /// ObjCount - количество объектов в пакете, 
        /// LinkCount - количество связей в пакете, 
        /// ObjConflictCount - количество конфликтов объектов (не обязательно блокированных),  
        /// LinkConflictCount - количество конфликтов связей (не обязательно блокированных), 
        /// PreLoadFlag – признак попытки предварительной загрузки.</remarks>
        [OperationContract]
        TableResult reLoadPackage(int packageId);

        /// <summary>
        /// Вывод таблицы конфликтов заблокированных для загрузки объектов и связей
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <returns>Таблица конфликтов заблокированных для загрузки объектов и связей</returns>
        [OperationContract]
        TableResult reGetImportConflicts(int packageId);

        /// <summary>
        /// Делает выборку всех объектов для пакета и путей к этим объектам из корня иерархии
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <param name="objectId">Идентификатор объекта для поиска</param>
        /// <returns>Таблица адресов дочерних объектов</returns>
        [OperationContract]
        TableResult reFindImportPath(int packageId, int objectId);

        /// <summary>
        /// Вывод списка атрибутов указанного объекта загрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта загрузки</param>
        /// <returns>Список атрибутов указанного объекта загрузки</returns>
        [OperationContract]
        TableResult reGetImportObjectAttributes(int packageId, int objectId);

        /// <summary>
        /// Вывод списка атрибутов указанного объекта
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectId">Идентификатор объекта загрузки</param>
        /// <returns>Список атрибутов указанного объекта</returns>
        [OperationContract]
        TableResult reGetImportLinkAttributes(int packageId, int objectId);

        /// <summary>
        /// Получает значение атрибута объекта из пакета загрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <param name="objectId">Идентификатор объекта</param>
        /// <param name="linkId">Идентификатор связи с предком объекта</param>
        /// <param name="attrName">Имя атрибута</param>
        /// <returns>Значение атрибута объекта из пакета загрузки</returns>
        /// <remarks>В результирующей таблице, находятся два поля, содержащие любое значение атрибута (VALUE) и тип атрибута (TYPE).
        /// TYPE может принимать следующие значения: 1 - атрибут характеризующий объект (вес), 2 - список констант, 3 - связь объекта,
        /// 4 - системный атрибут, 10 - атрибут связи, 12 - файл, 30 - связь таблицы.</remarks>
        [OperationContract]
        TableResult reGetImportAttrValue(int packageId, int objectId, int linkId, string attrName);

        /// <summary>
        /// Вывод списка правил групповой выгрузки
        /// </summary>
        /// <returns>Список правил групповой выгрузки</returns>
        [OperationContract]
        TableResult reGetRuleList();

        /// <summary>
        /// Запрос на удаление отсутствующих объектов (при выгрузке полного состава объекта)
        /// </summary>
        /// <param name="packageId">ИД пакета</param>
        /// <returns>Таблица, содержащая объекты для удаления</returns>
        [OperationContract]
        TableResult reGetDeletedObjects(int packageId);

        /// <summary>
        /// Очищает выгрузку от ранее выгруженных объектов.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        [OperationContract]
        void reClearExportPackage(int packageId);

        /// <summary>
        /// Создает новое правило
        /// </summary>
        /// <param name="ruleName">Имя правила</param>
        /// <param name="isGroup">Признак является ли правило макро-правилом</param>
        /// <returns> Идентификатор созданного правила</returns>
        [OperationContract]
        int reCreateExportRule(string ruleName, bool isGroup);

        /// <summary>
        /// Удляет указанное правило групповой выгрузки
        /// </summary>
        /// <param name="ruleId">Идентификатор правила выгрузки</param>
        [OperationContract]
        void reDeleteExportRule(int ruleId);

        /// <summary>
        /// Измения имя правила произвольной выгрузки
        /// </summary>
        /// <param name="ruleId">Идентификатор правила выгрузки</param>
        /// <param name="ruleName">Новое имя указанного правила выгрузки</param>
        [OperationContract]
        void reUpdateExportRule(int ruleId, string ruleName);

        /// <summary>
        /// Добавление правил в состав макро-правила
        /// </summary>
        /// <param name="ruleId">идентификатор добавляемого правила</param>
        /// <param name="macroRuleId">идентификатор макро-правила</param>
        [OperationContract]
        void reAddRuleToGroup(int ruleId, int macroRuleId);

        /// <summary>
        /// Удаляет реализованное в произвольной выгрузке правило
        /// </summary>
        /// <param name="ruleId">Идентификатор правила</param>
        /// <param name="macroRuleId">Идентификатор макро-правила</param>
        [OperationContract]
        void reDeleteRuleFromGroup(int ruleId, int macroRuleId);

        /// <summary>
        /// Порождает связь между несколькими типами объектов 
        /// </summary>
        /// <param name="ruleId">Идентификатор правила выгрузки</param>
        /// <param name="typeIds">Список идентификаторов типов объектов (разделитель между идентификаторами - запятая)</param>
        /// <param name="linkId">Идентификатор типа связи</param>
        /// <param name="direction">Направление связи (0 - прямая, 1 - обратная, 2 - неважно)</param>
        [OperationContract]
        void reAddRuleLink(int ruleId, string typeIds, object linkId, int direction);


        /// <summary>
        /// Удаляет связь между заданными типами объектов
        /// </summary>
        /// <param name="typeId">Идентификатор типа объекта</param>
        /// <param name="ruleId">Идентификатор правила выгрузки</param>
        /// <param name="linkId">Идентификатор типа связи</param>
        /// <param name="direction">Направление связи (0 - прямая, 1 - обратная, 2 - неважно)</param>
        [OperationContract]
        void reDeleteRuleLink(int typeId, int ruleId, object linkId, int direction);

        /// <summary>
        /// Вывод списка связей, пренадлежащих данному правилу выгрузки
        /// </summary>
        /// <param name="ruleId">Идентификатор правила выгрузки</param>
        /// <returns>Результирующая таблица</returns>
        /// <remarks>Результирующая выборка содержит следующие поля:
        /// ID_LINK – идентификатор связи, ID_OBJ_TYPE1 – идентификатор типа объекта из которого выходит связь, ID_OBJ_TYPE2 – идентификатор типа объекта в который входит связь, CLASS – идентификатор класса связи, DIRECTION – направление связи: "прямая" или "обратная", EXCHANGE_MODE – режим иерархии: "все дочерние" или "выбранные дочерние", ISCHILDREN – проверка является ли связь иерархической.</remarks>
        [OperationContract]
        TableResult reGetTypeRuleLinks(int ruleId);

        /// <summary>
        /// Выгружает информацию об указанном пакете выгрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Выгруженная информация о указанном пакете выгрузки</returns>
        [OperationContract]
        TableResult reGetInfoAboutPackage(int packageId);

        /// <summary>
        /// Вывод списка связей, выходящих из указаного объекта(для выгрузки)
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="objectID">Идентификатор объекта, определяющего направление связи</param>
        /// <param name="isInverse">Направление связи (1-обратная, 0-прямая)</param>
        /// <returns>Таблица содержит варианты возможных связей указанного объекта</returns>
        /// <remarks>Результирующая таблица содержит следующие поля:
        /// ID_LINK – идентификатор связи, LINK_NAME – локализованное имя связи, ID_OBJ – идентификатор объекта, указывающего направление связи.</remarks>
        [OperationContract]
        TableResult reGetPackageLObj(int packageId, int objectID, int isInverse);

        /// <summary>
        /// Создает новый пакет и загружает его в таблицы.
        /// </summary>
        /// <param name="packageName">Имя создаваемого пакета</param>
        /// <param name="dateLoad">Дата загрузки</param>
        /// <param name="guid">Уникальная идентификация пакета</param>
        /// <param name="fileName">Имя файла пакета загрузки</param>
        /// <param name="packageType">Тип пакета</param>
        /// <param name="fromDepartment">Подразделение источник</param>
        /// <param name="toDepartment">Подразделение назначения</param>
        /// <param name="comment">Комментарий для создаваемого пакета</param>
        /// <param name="creatorName">Имя пользователя, создавшего пакет</param>
        /// <param name="creatorFullName">Полное имя пользователя, создавшего пакет</param>
        /// <param name="dateCreate">Дата создания пакета</param>
        /// <param name="unloaderName">Имя пользователя, разгружавшего пакет</param>
        /// <param name="unloaderFullName">Полное имя пользователя, разгружавшего пакет</param>
        /// <param name="dateUnload">Дата разгрузки пакета</param>
        /// <param name="versionUnload">Версия плм системы, разгружавшей пакет</param>
        /// <param name="versionLoad">Версия плм системы, загружавшей пакет</param>
        /// <param name="checkSum">Контрольная сумма пакета</param>
        /// <param name="protocol">Протокол</param>
        /// <param name="isLoadVar">Признак загрузки объектов всех вариантов модификации или только основного варианта</param>
        [OperationContract]
        void reImportPackage(string packageName, DateTime dateLoad, string guid, string fileName, string packageType,
                            string fromDepartment, string toDepartment, string comment, string creatorName, string creatorFullName, DateTime dateCreate,
                            string unloaderName, string unloaderFullName, DateTime dateUnload, string versionUnload, string versionLoad,
                            string checkSum, string protocol, bool isLoadVar);

        /// <summary>
        /// Вывод списка состояний объектов, загруженных по компонентам объектов, вложенных в описание итем
        /// </summary>
        /// <returns>Список состояний объектов, загруженных по компонентам объектов, вложенных в описание итем</returns>
        [OperationContract]
        TableResult reGetApprovedStates();

        /// <summary>
        /// Загружает настройки загрузки объекта
        /// </summary>
        /// <returns>Настройки загрузки объекта</returns>
        [OperationContract]
        TableResult reGetObjectLoadResolutionConfig();

        /// <summary>
        /// Изменяет разрешение объекта устаревшего состояния
        /// </summary>
        /// <param name="status">Состояние объекта</param>
        /// <param name="isBo">Признак обозначения для объекта</param>
        /// <param name="resolution">Значение разрешения</param>
        [OperationContract]
        void reSetObjectLoadResolution(int status, bool isBo, int resolution);

        /// <summary>
        /// Вывод списка символических настроек подписи выпуска
        /// </summary>
        /// <returns>Список символических настроек подписи выпуска</returns>
        [OperationContract]
        TableResult reGetSignLoadResolutions();

        /// <summary>
        /// Изменяет символическую настройку подписи выпуска
        /// </summary>
        /// <param name="signType">Тип настройки</param>
        /// <param name="resolution">Значение настройки</param>
        [OperationContract]
        void reSetSignLoadResolution(int signType, bool resolution);

        /// <summary>
        /// Добавляет состояние в список состояний объектов, загруженных по компонентам объектов, вложенных в описание итем
        /// </summary>
        /// <param name="stateId">Идентификатор состояния</param>
        [OperationContract]
        void reAddApprovedState(int stateId);

        /// <summary>
        /// Удаляет состояние из списка состояний объектов, загруженных по компонентам объектов, вложенных в описание итем
        /// </summary>
        /// <param name="stateId">Идентификатор состояния</param>
        [OperationContract]
        void reRemoveApprovedState(int stateId);

        /// <summary>
        /// Вывод таблицы связей, для которых остутствуют метаинформация - набор дочерних объектов
        /// </summary>
        /// <param name="startId">Идентификаторы объектов в пакете</param>
        /// <returns>Таблица связей, для которых остутствуют метаинформация</returns>
        [OperationContract]
        TableResult reCheckMeta(int startId);

        /// <summary>
        /// Вывод списка связей, выходящих из объекта
        /// </summary>
        /// <param name="objectId">Идентификатор объекта, определяющего направление связей</param>
        /// <param name="inverse">Направление связей (0 - прямое, 1 - обратное)</param>
        /// <returns>Список связей, выходящих из объекта</returns>
        [OperationContract]
        TableResult reGetLObj(int objectId, int inverse);

        /// <summary>
        /// Вывод иерархического списка прямых связей
        /// </summary>
        /// <param name="packageId">Идентификатор пакета</param>
        /// <returns>Иерархический список прямых связей</returns>
        [OperationContract]
        TableResult reGetLObjs(int packageId);

        /// <summary>
        /// Получает идентификатор объекта в базе PDM с указанным GUID
        /// </summary>
        /// <param name="linkGuid">GUID связи</param>
        /// <returns>Идентификатор объекта в базе PDM с указанным GUID</returns>
        [OperationContract]
        int reGetIDByGUID(string linkGuid);

        /// <summary>
        /// Переименование указанного пакета выгрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета</param>
        /// <param name="newFilename">Новое имя пакета</param>
        [OperationContract]
        void reNewImportPackageFN(int packageId, string newFilename);

        /// <summary>
        /// Модифицирует информацию о пакете экспорта
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="packageName">Имя пакета выгрузки</param>
        /// <param name="packageType">Тип пакета выгрузки</param>
        /// <param name="fromDepartment">Подразделение источник</param>
        /// <param name="toDepartment">Подразделение назначение</param>
        /// <param name="comment">Комментарий для пакета выгрузки</param>
        [OperationContract]
        void reUpdateExportPackage(int packageId, string packageName, string packageType, string fromDepartment, string toDepartment, string comment);

        /// <summary>
        /// Выводит информацию для загрузки/выгрузки пакета
        /// </summary>
        /// <param name="packageId">Идентификатор пакета</param>
        /// <returns>Информация для загрузки/выгрузки пакета</returns>
        /// <remarks>Полученная выборка содержит следующие поля: OBJ_FILENAME - имя файла пакета выгрузки, NH - количество объектов выгрузки, NL – количество связей в выгрузке, NF – количество файлов в выгрузке.</remarks>
        [OperationContract]
        TableResult reExportStatInfo(int packageId);

        /// <summary>
        /// Выводит информацию для загрузки/выгрузки пакета загрузки.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета загрузки</param>
        /// <returns>Информация о загрузке/выгрузке пакета загрузки</returns>
        [OperationContract]
        TableResult reImportStatInfo(int packageId);

        /// <summary>
        /// Провекра корректности расположения локализованных приложений.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        [OperationContract]
        void reCheckPlacementExportFiles(int packageId);

        /// <summary>
        /// Вывод информации об объектах, содержащихся в указанном пакете выгрузки
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <param name="lastId">Идентификатор выгружаемого объекта</param>
        [OperationContract]
        TableResult reExportTables(string procName, int packageId, int lastId);

        /// <summary>
        /// The data is typed as object so that a COM or variant caller can pass table contents of
        /// any shape.
        /// </summary>
        [OperationContract]
        void reImportTable(int packageId, string table, object data);

        /// <summary>
        /// Takes only the package id, so it applies to that package's import tables as a whole.
        /// </summary>
        [OperationContract]
        void reClearImportTables(int packageId);

        /// <summary>
        /// The IdLoad argument is passed separately from packageId.
        /// </summary>
        [OperationContract]
        void reLoadTables(int packageId, int IdLoad);

        /// <summary>
        /// Operates on one package, given by its id.
        /// </summary>
        [OperationContract]
        void reExchangeCheckLocks(int packageId);
        
        /// <summary>
        /// Вывод списка выгружаемых объектов
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Список выгружаемых объектов</returns>
        /// <remarks>Полученная выборка содержит следующие поля: ID - идентификатор объекта, TYPE_NAME - имя типа объекта, OBJ_NAME - имя объекта (изделия), REFERENCE – числовое обозначение, REVISION – версия объекта, ID_LOCK - идентификатор блокировки, LOCK_NAME – имя блокировки, USER_NAME – имя пользователя, ID_PARENT - идентификатор родительского объекта, ISCHILDREN - признак наличия входящих объектов, REFERENCE_TREE - числовое обозначение в дереве, V_DESCRIPTION – описание варианта модификации объекта, IN_PACKAGE - признак попадания в пакет, GR_OPERATION – описание операции над объектом в группе изменений, IMAGE_TYPE_ID- индекс типа объекта для иконки, IMAGE_KIND_ID- индекс вида объекта для иконки, IMAGE_END_ID- индекс закончивших типов объекта для иконки.</remarks>
        [OperationContract]
        TableResult reExportObjectList(int packageId);

        /// <summary>
        /// Вывод списка файлов указанного объекта
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки</param>
        /// <returns>Список файлов указанного объекта</returns>
        [OperationContract]
        TableResult reGetExportFileList(int packageId);

        /// <summary>
        /// Called per package, given by its id.
        /// </summary>
        [OperationContract]
        void reEndExportObjects(int packageId);

        /// <summary>
        /// Returns the privilege table for one object within one package.
        /// </summary>
        [OperationContract]
        TableResult reGetVersionPrivileges(int objId, int packageId);

        /// <summary>
        /// The isDel flag selects whether the given privileges are removed instead of granted.
        /// </summary>
        [OperationContract]
        void reUpGrantOnVersion(int packageId, int objId, int actorId, int actorType, int priveleges, bool isDel);

        /// <summary>
        /// Object ids are passed as one string rather than an array, so the caller formats the
        /// list.
        /// </summary>
        [OperationContract]
        TableResult reGetPrivilegesForObjects(string objIds, int packageId);

        /// <summary>
        /// Returns a table for the whole package, given by its id.
        /// </summary>
        [OperationContract]
        TableResult reGetDBFilesContent(int packageId);

        /// <summary>
        /// Stores a checksum string supplied by the caller for the package.
        /// </summary>
        [OperationContract]
        void reSetPackageCheckSum(int packageId, string checkSum);

        /// <summary>
        /// Возвращает часть файлов.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета выгрузки.</param>
        /// <param name="lastId">Последний полученный файл.</param>
        /// <returns>Файлы для сравнения.</returns>
        [OperationContract]        
        TableResult reFileSignChunk(int packageId, int lastId);

        /// <summary>
        /// Takes an error code as an int together with the package id.
        /// </summary>
        [OperationContract]
        void reEndExport(int packageId, int error);

        /// <summary>
        /// Called per package, given by its id.
        /// </summary>
        [OperationContract]
        void reStartImport(int packageId);

        /// <summary>
        /// The object is identified by type, product and version strings, and the file by name,
        /// local name, size and creation time. Returns an int.
        /// </summary>
        [OperationContract]
        int reNewFileEx(string objType, string objProduct, string objVersion, string fileName, string localname, long FileSize, DateTime date_create);

        /// <summary>
        /// Возвращает путь к служебному каталогу для передачи файлов.
        /// </summary>
        /// <returns>Путь к служебному каталогу для передачи файлов.</returns>
        [OperationContract]
        string reGetUploadDir();

        /// <summary>
        /// The needDel flag is passed through with the file id.
        /// </summary>
        [OperationContract]
        void rePutInBase(int packageId, int fileId, bool needDel);

        /// <summary>
        /// Возвращает импортированный файл объекта.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета.</param>
        /// <param name="fileId">Идентификатор файла.</param>
        /// <returns>Файл объекта.</returns>
        [OperationContract(Name = "IDataExchangeContract_reGetImportedFile")]
        [ComExportIgnore]
        PdmFile reGetImportedFile(int packageId, int fileId);

        /// <summary>
        /// Выводит информацию о загруженных в пакет файлах.
        /// </summary>
        /// <param name="packageId">Идентификатор пакета</param>
        /// <returns>Загруженные в пакет файлы</returns>
        [OperationContract]
        TableResult reGetImportedFiles(int packageId);

        /// <summary>
        /// Returns the files of one object within an import package.
        /// </summary>
        [OperationContract]
        TableResult reGetImportFiles(int packageId, int objectId);

        /// <summary>
        /// Maps an old file id to a new one within the package; isFA is an int flag.
        /// </summary>
        [OperationContract]
        void reUpdateImportedFiles(int packageId, int oldFileId, int newFileId, int isFA);

        /// <summary>
        /// Reports the error count of the import as an int.
        /// </summary>
        [OperationContract]
        void reEndImport(int packageId, int errCount);

        /// <summary>
        /// Writes one part of a file at the given byte position. The crc is passed alongside the
        /// part, and the body is an object so that COM callers can send a byte array as a variant.
        /// </summary>
        [OperationContract]
        void reSaveFilePart(int fileId, long position, long crc, object body);

        /// <summary>
        /// The rootOnly flag limits the list to root entries, matching reGetImportTree.
        /// </summary>
        [OperationContract]
        TableResult reImportObjectList(int packageId, bool rootOnly);

        /// <summary>
        /// Compares a link in the database with a link in the package and returns the result as an
        /// int.
        /// </summary>
        [OperationContract]
        int reCompareLinkAttr(int packageId, int baseLinkId, int packLinkId);

        /// <summary>
        /// Returns a table per package, given by its id.
        /// </summary>
        [OperationContract]
        TableResult reGetPackageLinks(int packageId);

        /// <summary>
        /// This is the package side; reGetImportGroupsAndVariants returns the import side for the
        /// same id.
        /// </summary>
        [OperationContract]
        TableResult reGetPackageGroupsAndVariants(int packageId);

        /// <summary>
        /// This is the import side; reGetPackageGroupsAndVariants returns the package side.
        /// </summary>
        [OperationContract]
        TableResult reGetImportGroupsAndVariants(int packageId);

        /// <summary>
        /// Takes resolutions as an untyped object array, so the caller must match the layout
        /// expected by the server.
        /// </summary>
        [OperationContract]
        void reSetImportResolutionGrp(int packageId, object[] objects);

        /// <summary>
        /// Returns the body as a string rather than as a stream.
        /// </summary>
        [OperationContract]
        string reGetFileBody(int fileId);

        /// <summary>
        /// Replaces or sets the object ids of the export package from an int array.
        /// </summary>
        [OperationContract]
        void reSetExportObjects(int packageId, int[] objIds);

        /// <summary>
        /// Returns object so that the result can travel as a variant.
        /// </summary>
        [OperationContract]
        object rePrepareFileBody(int docId, string fileName, string localname);

        /// <summary>
        /// Устанавливает связь между двумя объектами
        /// </summary>
        /// <param name="stParentType">Тип родительского объекта</param>
        /// <param name="stParentProduct">Наименование родительского объекта</param>
        /// <param name="stParentNumber">Числовое обозначение родительского объекта</param>
        /// <param name="stChildType">Тип дочернего объекта</param>
        /// <param name="stChildProduct">Наименование дочернего объекта</param>
        /// <param name="stChildNumber">Числовое обозначение дочернего объекта</param>
        /// <param name="inIdNAU">Идентификатор связи</param>
        /// <param name="inMinQuantity">Минимальное количество</param>
        /// <param name="inMaxQuantity">Максимальное количество</param>
        /// <param name="stIdUnit">Идентификатор единицы измерения</param>
        /// <param name="boDel">Признак удаления порожденной связи (если = true - удалим из сессии объекта порожденную связь)</param>
        /// <param name="stLink">Путь графических объектов от родительского объекта к дочернему</param>
        /// <returns>Идентификатор связи</returns>
        [OperationContract]
        object UpLinkSec(int packageId, string PackageName, string stParentType, string stParentProduct, string stParentNumber, string stChildType, string stChildProduct, string stChildNumber,
                         int inIdNAU, object inMinQuantity, object inMaxQuantity, string stIdUnit, bool boDel, string stLink);

        /// <summary>
        /// Устанавливает значение атрибута у связи
        /// </summary>
        /// <param name="stParentType">Тип родительского объекта</param>
        /// <param name="stParentProduct">Наименование родительского объекта</param>
        /// <param name="stParentVersion">Числовое обозначение родительского объекта</param>
        /// <param name="stChildType">Тип дочернего объекта</param>
        /// <param name="stChildProduct">Наименование дочернего объекта</param>
        /// <param name="stChildVersion">Числовое обозначение дочернего объекта</param>
        /// <param name="inIdNAU">Идентификатор связи</param>
        /// <param name="stAttrName">Имя атрибута (локализованное)</param>
        /// <param name="vaAttrValue">Значение атрибута</param>
        /// <param name="stIdUnit">Идентификатор единицы измерения</param>
        /// <param name="boDel">Признак удаления порожденной связи (если = true - удалим из сессии объекта порожденную связь)</param>
        /// <param name="stLink">Путь графических объектов от родительского объекта к дочернему</param>
        [OperationContract]
        void secUpLinkAttrValue(string stParentType, string stParentProduct, string stParentVersion,
                                string stChildType, string stChildProduct, string stChildVersion,
                                int inIdNAU, string stAttrName, object vaAttrValue, string stIdUnit, bool boDel, string stLink);

        /// <summary>
        /// Возвращает настроечную альтернативную информацию
        /// </summary>
        /// <param name="inId">ИД объекта</param>
        /// <param name="position">Позиция для вывода</param>
        /// <returns>Возвращает найденные данные(id объекта представления, позиция, размер, CRC)</returns>
        [OperationContract]
        TableResult reGetAltViewContent(int inId, long position);

        /// <summary>
        /// Возвращает содержимое файла настроечной альтернативной информации
        /// </summary>
        /// <param name="inId">ИД объекта представления</param>
        /// <returns>Путь к файлу</returns>
        [OperationContract]
        string reGetAltViewBody(int inId);

        /// <summary>
        /// Возвращает содержимое файла объекта альтернативной информации объекта
        /// </summary>
        /// <param name="inId">ИД объекта представления</param>
        /// <returns>Путь к файлу</returns>
        [OperationContract]
        string reGetBOAltViewContent(int inId);

        /// <summary>
        /// Возвращает содержимое файла объекта альтернативной информации связи
        /// </summary>
        /// <param name="inId">ид объекта представления</param>
        /// <returns>Путь к файлу</returns>
        [OperationContract]
        string reGetLinkAltViewContent(int inId);

        /// <summary>
        /// Сохраняет файл настроечной альтернативной информации
        /// </summary>
        /// <param name="packageId">ИД пакета</param>
        /// <param name="fileId">ИД файла</param>
        /// <param name="path">Путь к файлу</param>
        [OperationContract]
        void reSaveFile(int packageId, int fileId, string path);

        /// <summary>
        /// Записывает файл в хранилище на сервере. 
        /// </summary>
        /// <param name="packageId">ИД пакета.</param>
        /// <param name="altViewId">ИД файла.</param>
        /// <param name="fullSize">Полный размер файла.</param>
        /// <param name="crc">Контрольная сумма CRC32 файла.</param>
        /// <param name="position">Позиция блока данных.</param>
        /// <param name="blockCrc">Контрольная сумма CRC32 блока данных.</param>
        /// <param name="body">Блок данных файла.</param>
        [OperationContract]
        void reSaveAltViewContent(int packageId, int altViewId, long fullSize, long crc, long position, long blockCrc, object body);

        /// <summary>
        /// Takes a server path instead of sending the content in blocks as reSaveAltViewContent
        /// does.
        /// </summary>
        [OperationContract]
        void reSaveAltViewContent2(int packageId, int altViewId, string path);

        /// <summary>
        /// Записывает файл бо-вого альт.представления
        /// </summary>
        /// <param name="packageId">ИД пакета</param>
        /// <param name="altViewId">ИД файла</param>
        /// <param name="path">Путь к файлу для записи</param>
        [OperationContract]
        void reSaveBoAltViewContent(int packageId, int altViewId, string path);

        /// <summary>
        /// Записывает файл альт.представления связи
        /// </summary>
        /// <param name="packageId">ИД пакета</param>
        /// <param name="altViewId">ИД файла</param>
        /// <param name="path">Путь к файлу для записи</param>
        [OperationContract]
        void reSaveLinkAltViewContent(int packageId, int altViewId, string path);

        /// <summary>
        /// Returns a table per export package.
        /// </summary>
        [OperationContract]
        TableResult reGetExportPackageFiles(int packageId);

        /// <summary>
        /// The group variant of UpLinkSec; it works on a whole package, given by its id and name.
        /// </summary>
        [OperationContract]
        TableResult UpLinkSecGrp(int packageId, string packageName);

        /// <summary>
        /// Returns the link resolution table that reSetImportLinkResolutionGrp writes.
        /// </summary>
        [OperationContract]
        TableResult reGetLinksResolution(int packageId);

        /// <summary>
        /// Returns the change-group resolution table that reSetImportChangeGroupsResolutionGrp
        /// writes.
        /// </summary>
        [OperationContract]
        TableResult reGetChangeGroupsResolution(int packageId);

        /// <summary>
        /// The untyped object array must follow the layout returned by reGetLinksResolution.
        /// </summary>
        [OperationContract]
        void reSetImportLinkResolutionGrp(int packageId, object[] objs);

        /// <summary>
        /// The untyped object array must follow the layout returned by reGetChangeGroupsResolution.
        /// </summary>
        [OperationContract]
        void reSetImportChangeGroupsResolutionGrp(int packageId, object[] objs);

        /// <summary>
        /// Returns a table for the package, given by its id.
        /// </summary>
        [OperationContract]
        TableResult reLoadChangeGroupsAndVariants(int packageId);

        /// <summary>
        /// Returns the list of merge rules.
        /// </summary>
        [OperationContract]
        TableResult reGetMergeRules();

        /// <summary>
        /// Type ids are passed as one string, and linkId is an object; this mirrors reAddRuleLink.
        /// </summary>
        [OperationContract]
        void reAddMergeRules(string typeIds, object linkId, int direction);

        /// <summary>
        /// Takes a single type id, unlike reAddMergeRules, which takes a list of type ids.
        /// </summary>
        [OperationContract]
        void reDeleteMergeRule(int typeId, object linkId, int direction);

        /// <summary>
        /// The explicit operation name keeps this distinct from same-named operations on other
        /// contracts. ComExportIgnore hides it from COM, which cannot carry the PdmFile type.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "IDataExchangeContract_reSaveFileContent")]
        void reSaveFileContent(int idPackage, PdmFile file);

        /// <summary>
        /// Named explicitly with the contract prefix to keep the WCF operation name unique; it is
        /// excluded from the COM export.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "IDataExchangeContract_reSaveAltView")]
        void reSaveAltView(int idPackage, PdmSecondaryViewFile file);

        /// <summary>
        /// Named explicitly with the contract prefix to keep the WCF operation name unique; it is
        /// excluded from the COM export.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "IDataExchangeContract_reSaveBoPresentation")]
        void reSaveBoPresentation(int idPackage, PdmSecondaryViewFile file);

        /// <summary>
        /// Named explicitly with the contract prefix to keep the WCF operation name unique; it is
        /// excluded from the COM export.
        /// </summary>
        [ComExportIgnore]
        [OperationContract(Name = "IDataExchangeContract_reSaveLinkAltView")]
        void reSaveLinkAltView(int idPackage, PdmSecondaryViewFile file);
    }
}

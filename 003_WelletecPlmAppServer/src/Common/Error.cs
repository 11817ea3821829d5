namespace Welletec.Plm.AppServer.Common
{
    using System.Runtime.CompilerServices;
    using Welletec.Plm.AppServer.Contracts.Models;

    /// <summary>
    /// Catalogue of coded error conditions. No member here checks anything: each one only formats
    /// its message and raises PdmException through Throw, so none of them returns. Codes are not
    /// unique per member. Several overloads, and some unrelated conditions, share one code and
    /// differ only in text, so a caller that branches on the code matches all of them. A null
    /// argument in a concatenation or interpolation becomes empty text, giving for example "Файл
    /// []", rather than failing.
    /// </summary>
    internal static class Error
    {
        /// <summary>
        /// Every member funnels into this method, so each condition surfaces as a PdmException that
        /// carries both a numeric code and the text. It never returns normally. The object return
        /// type exists only so a call can stand where a value is required, as in "return
        /// Error.ThrowObjNotExists();" inside a method that must return something. No value is ever
        /// produced.
        /// </summary>
        private static object Throw(int code, string message)
        {
            throw new PdmException(code, message);
        }

        public static object ThrowNoRight()
        {
            return Throw(22, "Нет прав для изменения объекта.");
        }

        /// <summary>
        /// type is the type pair whose linking rule failed; product names the object that was not
        /// added.
        /// </summary>
        public static object ThrowInvalidTandTRule(string type, string product)
        {
            return Throw(24, $"Нарушение правил связывания типов [{type}]. Не добавлен объект [{product}].");
        }

        public static object ThrowInvalidDocRule(string doc, string link)
        {
            return Throw(25, $"Документ [{doc}] не определяет связку [{link}].");
        }

        public static object ThrowInvalidType(string type)
        {
            return Throw(26, "Невозможно создать объект. Тип [" + type + "] отсутствует в конфигурации.");
        }

        public static object ThrowIncorrectVersion()
        {
            return Throw(28, "Невозможно изменить номер версии, позиция разряда в номере версии не должна превышать допустимые значения.");
        }

        /// <summary>
        /// The three parts are bracketed separately here, e.g. "[A]-[B]-[1]", unlike the
        /// single-bracket form used elsewhere.
        /// </summary>
        public static object ThrowNewObjectInvalidVersion(string type, string product, string version)
        {
            return Throw(29, $"Невозможно создать объект [{type}]-[{product}]-[{version}], недопустимый номер версии");
        }

        public static object ThrowObjNotExists()
        {
            return Throw(41, "Объект не существует.");
        }

        public static object ThrowObjNotExists(int id)
        {
            return Throw(41, $"Объект c идентификатором {id} не существует.");
        }

        public static object ThrowProductNotSpecified()
        {
            return Throw(42, "Не указан ключевой атрибут объекта.");
        }

        public static object ThrowNotChangeLink()
        {
            return Throw(43, "Запрещено изменение экземпляра связи.");
        }

        /// <summary>
        /// The id overload below reports 45, not 44. This differs from ThrowObjNotExists, whose two
        /// overloads share 41.
        /// </summary>
        public static object ThrowLinkNotExists()
        {
            return Throw(44, "Связь не существует.");
        }

        public static object ThrowLinkNotExists(int id)
        {
            return Throw(45, $"Связь c идентификатором {id} не существует.");
        }

        public static object ThrowNotUniqName()
        {
            return Throw(51, "Невозможно выполнить операцию, так как название объекта может быть не уникальным.");
        }

        /// <summary>
        /// The three parts are joined with hyphens inside one pair of brackets, e.g. type "A",
        /// product "B", version "1" gives "[A-B-1]".
        /// </summary>
        public static object ThrowObjExistsInContext(string type, string product, string version)
        {
            return Throw(52, $"Объект [{type}-{product}-{version}] уже существует в контексте назначения.");
        }

        public static object ThrowObjInAnotherCheckOut(string type, string product, string version, string username)
        {
            return Throw(53, $"Объект [{type}-{product}-{version}] создан в другом рабочем проекте пользователя [{username}] и не может быть использован до сохранения в базе данных.");
        }

        public static object ThrowObjectIsDeletedInThisCheckOut(string type, string product, string version)
        {
            return Throw(54, $"Объект [{type}-{product}-{version}] был удален в текущем рабочем проекте и не может быть использован.");
        }

        public static object ThrowCantCreateExistObject(string type, string product, string version)
        {
            return Throw(55, $"Объект [{type}-{product}-{version}] не может быть создан копированием, так как он существует в базе данных.");
        }

        public static object ThrowCantCopyBO()
        {
            return Throw(56, "Невозможно создать копию бизнес-объекта.");
        }

        public static object ThrowTypeNoVersion()
        {
            return Throw(59, "Тип объекта не поддерживает создание версий.");
        }

        public static object ThrowTypeNotFound(string type)
        {
            return Throw(60, "Тип [" + type + "] отсутствует в конфигурации.");
        }

        #region Ошибки 80-е

        public static object ThrowFileNotRegistered(string file)
        {
            return Throw(80, "Файл [" + file + "] не зарегистрирован в базе.");
        }

        public static object ThrowAcrhiveNotRegistered(int archiveId)
        {
            return Throw(81, $"Файловый архив с идентификатором [{archiveId}] не зарегистрирован в базе.");
        }

        /// <summary>
        /// Shares code 81 with the integer-id overload above. The Guid appears in its default
        /// hyphenated form of 32 hexadecimal digits.
        /// </summary>
        public static object ThrowStorageNotRegistered(System.Guid storageId)
        {
            return Throw(81, $"Файловый архив с идентификатором [{storageId}] не зарегистрирован в базе.");
        }

        /// <summary>
        /// path is inserted without brackets through FilePath's own string conversion.
        /// </summary>
        public static object ThrowFileIsOnOldArchive(FilePath path)
        {
            return Throw(82, $"Файл {path} расположен на неподдерживаемом файловом архиве. Для работы с файлом необходимо выполнить перенос в поддерживаемый архив.");
        }

        public static object ThrowFileReadError(string file)
        {
            return Throw(87, "Ошибка чтения файла [" + file + "].");
        }

        public static object ThrowCannotDelDir(string dir)
        {
            return Throw(88, "Операция завершена, но не удалось удалить временную папку [" + dir + "]. Удалите ее вручную или обратитесь к сетевому администратору.");
        }

        /// <summary>
        /// error follows the bracketed file name after ". "; an empty error leaves a trailing
        /// space.
        /// </summary>
        public static object ThrowCannotRenameFile(string file, string error)
        {
            return Throw(89, "Невозможно переименовать файл [" + file + "]. " + error);
        }

        /// <summary>
        /// The parameterless form reports a platform restriction: moving files out of old archives
        /// needs the server to run on Windows. The overloads below reuse code 90 for actual move
        /// and copy failures.
        /// </summary>
        public static object ThrowCannotMoveFile()
        {
            return Throw(90, "Перенос файлов из старых файловых архивов поддерживается только при работе сервера приложений в среде Windows");
        }

        public static object ThrowCannotMoveFile(string file, string error)
        {
            return Throw(90, "Ошибка переноса файла [" + file + "]. " + error);
        }

        /// <summary>
        /// id takes the place the file name holds in the overload above, so the text still reads as
        /// a file move failure.
        /// </summary>
        public static object ThrowCannotMoveSecondaryView(string id, string error)
        {
            return Throw(90, "Ошибка переноса файла [" + id + "]. " + error);
        }

        /// <summary>
        /// Same code 90, with no identifier: the error text follows directly after the fixed
        /// sentence and ". ".
        /// </summary>
        public static object ThrowCannotMoveSecondaryView(string error)
        {
            return Throw(90, "Ошибка переноса файла вторичного представления. " + error);
        }

        /// <summary>
        /// Reports copying, not moving, yet shares code 90 with the move failures.
        /// </summary>
        public static object ThrowCannotTransferObjectFiles(int id, string error)
        {
            return Throw(90, $"Ошибка копирования файла(-ов) объекта [{id}]. {error}");
        }

        public static object ThrowObjNotDocument()
        {
            return Throw(91, "Объект не является документом.");
        }

        /// <summary>
        /// The escaped literal shows the forbidden set as \ / : * ? " &lt; &gt; | [ ] with no
        /// separators between them.
        /// </summary>
        public static object ThrowBadFileName()
        {
            return Throw(92, "Имя файла не должно быть пустым или содержать следующие символы: \\/:*?\"<>|[].");
        }

        /// <summary>
        /// Shares code 92 with the parameterless form, which lists the forbidden characters. Here
        /// the caller's error text follows ". ".
        /// </summary>
        public static object ThrowBadFileName(string file, string error)
        {
            return Throw(92, "Ошибка в имени файла [" + file + "]. " + error);
        }

        /// <summary>
        /// Marked Obsolete, so every call compiles with a warning. The overload taking an error
        /// text shares code 93.
        /// </summary>
        [System.Obsolete]
        public static object ThrowBadLocalName()
        {
            return Throw(93, "Работа с файлами, размещенными в служебном каталоге LoodsmanVersionCache, запрещена.");
        }

        public static object ThrowBadLocalName(string error)
        {
            return Throw(93, "Ошибка в относительном пути до файла. " + error);
        }

        public static object ThrowFileNotExistsInArch(string file)
        {
            return Throw(94, "Отсутствует файл [" + file + "] в архиве.");
        }

        public static object ThrowCanNotCopyFromArch(string file)
        {
            return Throw(95, "Невозможно скопировать файл [" + file + "] из архива. Возможно, учетная запись сервера приложений не имеет доступа к файловому архиву или личной папке пользователя.");
        }

        public static object ThrowFileAlreadyRegistered(string file, string type, string product, string version)
        {
            return Throw(96, $"Файл [{file}] уже зарегистрирован для документа [{type}-{product}-{version}].");
        }

        public static object ThrowExistsFileInDir(string file)
        {
            return Throw(97, "На рабочем диске уже присутствует файл [" + file + "].");
        }

        public static object ThrowFileNotExists(string file)
        {
            return Throw(98, "Невозможно найти файл [" + file + "].");
        }

        public static object ThrowBadDirectoryName()
        {
            return Throw(99, "Имя директории не может представлять собой сетевой или абсолютный путь, а также не должно содержать следующие символы: \"<>|.");
        }

        public static object ThrowOnlyChangeMode()
        {
            return Throw(100, "Это действие применимо только в режиме редактирования.");
        }

        public static object ThrowOnlyBaseMode()
        {
            return Throw(101, "Это действие неприменимо в режиме редактирования.");
        }

        public static object ThrowNoObjectsToSave()
        {
            return Throw(102, "Не заданы объекты, изменения в которых нужно сохранить");
        }

        #endregion

        #region Ошибки коннектора

        #region Ошибки 200-е

        public static object ThrowLCINotFound(string name)
        {
            return Throw(201, "Не найден файл [" + name + "], содержащий информацию о существующих базах данных, либо к нему отсутствует доступ.");
        }

        public static object ThrowErrorConnectToDBMS(string server, string user, string cause)
        {
            const int code = 202;
            // With a null or empty user, the message names the account the server process runs
            // under, built as domain + "\" + user name from the environment. For example, user ""
            // under domain "DOMAIN" and account "svc" gives "[DOMAIN\svc]". The cause text stands
            // on its own line between two line breaks.
            return Throw(code, $"Серверу приложений ЛОЦМАН:PLM не удалось установить соединение с сервером баз данных [{server}] от имени учетной записи [{(string.IsNullOrEmpty(user) ? System.Environment.UserDomainName + "\\" + System.Environment.UserName : user)}]:\n{cause}\nОбратитесь к администратору ЛОЦМАН:PLM для настройки соединения сервера приложений с сервером баз данных.");
        }

        public static object ThrowCheckOutNotExists(int lockId)
        {
            return Throw(203, $"Обращение к несуществующему рабочему проекту [{lockId}].");
        }

        public static object ThrowBaseNotExists(string db)
        {
            return Throw(204, "База данных [" + db + "] не существует.");
        }

        public static object ThrowCannotChangeDb(string db)
        {
            return Throw(205, "Невозможно сменить подключение, нет активного подключения с базой данных [" + db + "].");
        }

        public static object ThrowDbIsNotConnected()
        {
            return Throw(206, "Нет соединения с базой данных.");
        }

        public static object ThrowCannotChangeDb(string targetDb, string db)
        {
            return Throw(207, $"Невозможно сменить базу данных на [{targetDb}]. Необходимо закрыть текущее соединение с [{db}].");
        }

        /// <summary>
        /// method defaults to the calling member's name through CallerMemberName, and an explicit
        /// argument replaces it. mode appears as a plain integer.
        /// </summary>
        public static object ThrowNotSupportedMode(int mode, [CallerMemberName] string method = null)
        {
            return Throw(209, $"Метод {method} не поддерживает режим {mode}.");
        }

        public static object ThrowNotConnect(string server)
        {
            return Throw(210, "Нет связи с [" + server + "].");
        }

        public static object ThrowNotCreateDirForCO(string dir)
        {
            return Throw(212, "Невозможно создать каталог [" + dir + "] для хранения объекта! Проверьте доступ к личной папке пользователя.");
        }

        public static object ThrowNotConnectToObj()
        {
            return Throw(213, "Невозможно подключиться к объекту.");
        }

        public static object ThrowBaseNotFound(string db)
        {
            return Throw(214, "База данных [" + db + "] не существует или к ней отсутствует доступ.");
        }

        public static object ThrowIncorrectBaseVersion(string dbVersion, string spVersion)
        {
            return Throw(215, $"Версия базы данных [{dbVersion}] не совпадает с версией сервера приложений [{spVersion}], работа невозможна.");
        }

        public static object ThrowNotLCIName()
        {
            return Throw(216, "Не определено имя файла, содержащего информацию о существующих базах данных.");
        }

        public static object ThrowIncorrectInternalDbVersion(string dbInternal, string spVersion, string spInternal)
        {
            return Throw(217, $"Версия базы данных ({dbInternal}) не совместима с версией сервера приложений, обновите базу данных патчем версии не ниже {spVersion} ({spInternal}).");
        }

        public static object ThrowConnectCheckOutFail(int lockId)
        {
            return Throw(218, $"Не удалось подключиться к рабочему проекту [{lockId}].");
        }

        public static object ThrowReplacementNotExists(int id)
        {
            return Throw(300, $"Замещение с идентификатором [{id}] не существует.");
        }

        #endregion

        #region Ошибки сетевого порта

        /// <summary>
        /// Codes in this region lie above 100000, apart from the 200-series connector codes around
        /// them.
        /// </summary>
        public static object ThrowNotAccessForBase(string db)
        {
            return Throw(100217, "Нет доступа к базе данных [" + db + "].");
        }

        public static object ThrowConnectNotEstab()
        {
            return Throw(100300, "Не установлено соединение с базой данных.");
        }

        #endregion

        #region Ошибки обеспечения конфигурирования рабочего места

        public static object ThrowCheckDirNotExists(string dir)
        {
            return Throw(220, "Личная папка пользователя для проектов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать.");
        }

        public static object ThrowFileDirNotExists(string dir, string message)
        {
            return Throw(221, "Личная папка пользователя для хранения файлов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать. " + message);
        }

        public static object ThrowFileDirNotSet()
        {
            return Throw(222, "Отсутствует обязательный параметр \"Папка для хранения файлов по умолчанию\" в настройках базы данных ЛОЦМАН:PLM. Обратитесь к системному администратору.");
        }

        #endregion

        #region Ошибки дополнительных действий с объектом

        public static object ThrowCantExtractFile(string file)
        {
            return Throw(309, "Невозможно выгрузить [" + file + "], файл не сохранен в базе.");
        }

        public static object ThrowFileEditedInOtherCheckOut(string file)
        {
            return Throw(310, "Файл [" + file + "] уже был выгружен в другом рабочем проекте текущего пользователя, одновременная работа с файлом из разных рабочих проектов невозможна.");
        }

        public static object ThrowFileInUse(string file)
        {
            return Throw(311, "Невозможно выгрузить [" + file + "] на рабочий диск: файл заблокирован другим приложением.");
        }

        public static object ThrowFileIsNewAndDeleted(string file)
        {
            return Throw(312, "Невозможно выгрузить [" + file + "] на рабочий диск: файл не сохранен в базе и отсутствует на рабочем диске.");
        }

        public static object ThrowFileCopiedByReplacementAlreadyExists(string file, string userName)
        {
            return Throw(313, $"Невозможно скопировать файл [{file}] на рабочий диск пользователя [{userName}]: файл уже выгружен.");
        }

        /// <summary>
        /// Same name as ThrowFileNotRegistered(string), but a different code: 315 here, 80 there.
        /// </summary>
        public static object ThrowFileNotRegistered()
        {
            return Throw(315, "Файл не зарегистрирован.");
        }

        public static object ThrowFileIsUnloadInOtherDocument(string file)
        {
            return Throw(317, "Невозможно выгрузить файл [" + file + "], т.к. ранее был выгружен одноименный файл в рамках работы с другим документом.");
        }

        public static object ThrowCantRegisterUploadFile(string file)
        {
            return Throw(318, "Невозможно произвести регистрацию [" + file +
                    "], т.к. одноименный файл был ранее выгружен на рабочий диск пользователя в рамках работы с другим документом.");
        }

        public static object ThrowCannotAccessFile(string file)
        {
            return Throw(319, "Файл [" + file + "] используется. Действие не может быть выполнено, так как файл открыт в другом приложении. Закройте файл и повторите операцию.");
        }

        public static object ThrowUploadNotFound(string uploadId)
        {
            return Throw(320, "Загрузка с идентификатором [" + uploadId + "] не найдена.");
        }
        #endregion

        #region Ошибки, связанные с миграцией

        public static object ThrowImportAlreadyStarted()
        {
            return Throw(350, "Перенос данных уже запущен.");
        }

        public static object ThrowImportNotStarted()
        {
            return Throw(351, "Перенос данных не производится.");
        }

        public static object ThrowImportIncorrectId()
        {
            return Throw(352, "Неверный идентификатор процесса.");
        }

        public static object ThrowImportFileDataNotExists()
        {
            return Throw(353, "Не найден файл с данными.");
        }

        #endregion

        #region Прочие ошибки

        public static object WrongLinkQuantity()
        {
            return Throw(360, "Некорректное значение количества связи: минимальное значение не может быть больше максимального.");
        }

        public static object AttributeNotFound(string attributeName)
        {
            return Throw(361, "Атрибут [" + attributeName + "] не найден.");
        }

        /// <summary>
        /// Unlike the members around it, this is a property, so merely reading it throws code 362.
        /// A debugger watch or any other evaluation of the property raises the exception as well.
        /// </summary>
        public static object ThrowMacroIsAllowedOnlyForEffectivityAttribute => Throw(362, "Значение по умолчанию типа \"макрос\" может быть задано только для параметра правила, связанного с атрибутом применяемости.");
        /// <summary>
        /// Property like the one above: any read throws code 363.
        /// </summary>
        public static object ThrowMacroIsAllowedOnlyForDateTimeAttribute => Throw(363, "Значение по умолчанию типа \"макрос\" может быть задано только для параметра правила, связанного с атрибутом применяемости типа \"Дата\"");

        /// <summary>
        /// Property: any read throws code 364.
        /// </summary>
        public static object ThrowCannotEnableNoValueOptionOfRuleComponentParam => Throw(364, "Невозможно включить опцию \"Значение не задано\" для параметра строки правила, связанного с состоянием");

        public static object ThrowCannotUseAttributeAsQuickRuleParam(string attributeName)
        {
            return Throw(365, "Атрибут [" + attributeName + "] имеет тип значения, который не может быть использован в параметре с быстрым доступом.");
        }

        public static object ThrowCannotFindConfVersionOrNoRights(int versionId)
        {
            return Throw(366, $"Объект-конфигурация с идентификатором [{versionId}] не найден или недостаточно прав на его просмотр.");
        }

        public static object ThrowRegInSys()
        {
            return Throw(400, "Регистрация в системе уже произведена.");
        }

        public static object ThrowCantGetBoDataFromDb(string description)
        {
            return Throw(499, "При получении информации о справочном объекте из БД произошла ошибка. " + description);
        }

        public static object ThrowTypeHasNoPolynomIntegrationException(string type)
        {
            return Throw(500, "Для типа [" + type + "] отключена интеграция с ПОЛИНОМ:MDM.");
        }

        public static object ThrowBoServerException(string description)
        {
            return Throw(501, "При получении данных о справочном объекте произошла ошибка. " + description);
        }

        /// <summary>
        /// Same code 501 as ThrowBoServerException and ThrowTypeServerHasNoClassesException. The
        /// text names the catalogue that did not answer in time.
        /// </summary>
        public static object ThrowBoServerTimeoutException(string displayName)
        {
            return Throw(501, "Невозможно сформировать ключевой атрибут. Справочник бизнес-объектов " + displayName +
                              " не предоставил ответ в течении установленного времени ожидания");
        }

        public static object ThrowTypeServerHasNoClassesException(string type, string displayName)
        {
            return Throw(501, $"Невозможно сформировать ключевой атрибут. Связи типа [{type}] со справочником [{displayName}] не назначен ни один класс.");
        }

        public static object ThrowBoCannotSyncState(string type, string location, string boState)
        {
            return Throw(502, $"Синхронизация с данными справочника и создание объекта невозможны. " +
                              $"Не удалось установить соответствие между состоянием типа {type} " +
                              $"и атрибутами объекта справочника {location}. Значение справочника: {boState}.");
        }

        public static object ThrowBoObjectLookupError(string description)
        {
            return Throw(503, "Невозможно сформировать ключевой атрибут. Ошибка извлечения данных об объекте из справочника. " + description);
        }

        public static object ThrowBoClassLookupError(string classId)
        {
            return Throw(504, "Невозможно сформировать ключевой атрибут. Отсутствует правило формирования ключевого атрибута для объектов класса справочника [" + classId + "].");
        }

        /// <summary>
        /// Shares code 504 with ThrowBoClassLookupError, although the condition here is an attempt
        /// to change the key attribute.
        /// </summary>
        public static object ThrowUpdatingOfKeyAttributeIsNotAcceptable(string product)
        {
            return Throw(504, "Изменение ключевого атрибута при обновлении версии объекта [" + product + "] не допускается.");
        }

        public static object ThrowInvalidLocation(string location)
        {
            return Throw(505, "Объект с идентификатором [" + location + "] отсутствует в справочнике.");
        }

        public static object ThrowObjectHasNoLocation(string type, string product)
        {
            return Throw(506, $"Невозможно выполнить синхронизацию объекта [{type}-{product}], отсутствует ключ справочника бизнес-объектов.");
        }

        public static object ThrowCantFindChildTypeForLink(int linkId)
        {
            return Throw(507, $"Для связи с идентификатором [{linkId}] не удалось определить дочерний тип.");
        }

        public static object ThrowCannotSyncNonBoObject(string product, int versionId)
        {
            return Throw(508, $"Синхронизация с данными справочника невозможна. Объект [{product} с id = {versionId}] не интегрирован с ПОЛИНОМ:MDM.");
        }

        public static object ThrowBoServerCreationError(string boServer, string user, string description)
        {
            return Throw(511, $"Нет связи со справочником бизнес-объектов [{boServer}]. Ошибка авторизации пользователя {user}. {description}.");
        }

        public static object ThrowNotConnectMeasur()
        {
            return Throw(512, "Нет связи со справочником единиц измерений.");
        }

        public static object ThrowCantReplaceBoObject()
        {
            return Throw(513, "Операция замены одного справочного объекта на другой не поддерживает замену объектов, типы которых различаются.");
        }

        public static object ThrowIsNotABoObject(int versionId)
        {
            return Throw(514, $"Объект с идентификатором версии id = {versionId} не является интегрированным справочным объектом.");
        }

        public static object ThrowBoObjectNotFoundError(string location)
        {
            return Throw(515, "Ошибка извлечения данных об объекте из справочника по идентификатору. " + location);
        }

        public static object ThrowBoObjectNotFoundInDatabaseError(string location, int versionId)
        {
            return Throw(516, $"Данные о версии справочного объекта c location = {location} и id = {versionId} не найдены.");
        }

        public static object ThrowClassificationPropertiesError(string location, string error)
        {
            return Throw(517, $"Ошибка извлечения классификационных свойств объекта из справочника по идентификатору [{location}]. ({error})");
        }

        public static object ThrowKeyAttrBindingRuleNotFound(string type, string groupName, string conceptName)
        {
            return Throw(518, $"Для правила связывания типа [{type}-{groupName}-{conceptName}] не найдено правило связывания ключевого атрибута.");
        }

        public static object ThrowCantGetKeyAttrValue(string type, string groupName, string conceptName)
        {
            return Throw(519, $"Не удалось подобрать значение ключевого атрибута типа по правилу связывания [{type}-{groupName}-{conceptName}]");
        }

        /// <summary>
        /// attrName is inserted after the fixed text and followed by a closing bracket and a
        /// period.
        /// </summary>
        public static object ThrowAttrBindingRuleNotFound(string type, string attrName)
        {
            return Throw(520, $"Для типа [{type}] не найдено правило связывания независимого атрибута {attrName}].");
        }

        public static object ThrowErrorSV(string doc)
        {
            return Throw(521, "Ошибка обработки вторичного представления документа: [" + doc + "].");
        }

        public static object ThrowAttrBindingRuleError(string attrName, string error)
        {
            return Throw(522, $"При получении атрибута [{attrName}] по правилу связывания произошла ошибка ({error}).");
        }

        public static object ThrowStateBindingRuleError(string typeName, string error)
        {
            return Throw(523, $"При получении состояния для типа [{typeName}] по правилу связывания произошла ошибка ({error}).");
        }

        public static object ThrowVersionBindingRuleNotFound(int versionId)
        {
            return Throw(524, $"Для версии объекта [{versionId}] не найдено правило связывания типа.");
        }

        public static object ThrowStateBindingRuleNotFound(string type, string groupName, string conceptName)
        {
            return Throw(525, $"Для правила связывания типа [{type}-{groupName}-{conceptName}] не найдено правило связывания состояния.");
        }

        public static object ThrowObjectDoesntMatchAnyTypeBindingRule(string type)
        {
            return Throw(526, "Не удалось подобрать правило связывания типа [" + type + "] для объекта ПОЛИНОМ:MDM.");
        }

        public static object ThrowObjectDoesntMatchAnyQuantityBindingRule(string linkName)
        {
            return Throw(527, "Не удалось подобрать правило связывания количества для связи [" + linkName + "].");
        }

        public static object ThrowLinkDoesntSetInBindingRule()
        {
            return Throw(528, "В пути правила связывания отсутствуют данные о связи ПОЛИНОМ:MDM.");
        }

        public static object ThrowLinkInPathDoesntSetInBindingRule()
        {
            return Throw(529, "В пути правила связывания отсутствуют данные о связи ПОЛИНОМ:MDM. В пути правила связывания связи типа ЛОЦМАН:PLM последний элемент должен быть связью ПОЛИНОМ:MDM.");
        }

        public static object ThrowLinkInPathCouldNotBeDocument()
        {
            return Throw(530, "В пути правила связывания связи типа ЛОЦМАН:PLM не должно быть связи типа документ.");
        }

        public static object ThrowCantFindLinkedObject()
        {
            return Throw(531, "Не удалось найти подходящий связанный объект ПОЛИНОМ:MDM по правилу связывания.");
        }

        public static object ThrowConceptNotFound(string fullcode, string clarificationMessage)
        {
            return Throw(532, "Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [" + fullcode + "]. " + clarificationMessage);
        }

        public static object ThrowGroupNotFound(string location, string clarificationMessage)
        {
            return Throw(533, "Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору [" + location + "]. " + clarificationMessage);
        }

        public static object ThrowLinkQuantityBindingRuleNotFound()
        {
            return Throw(534, "Не найдено правило связывания количества связи типов.");
        }

        public static object ThrowConceptAbsoluteCodeIsEmpty(string clarificationMessage)
        {
            return Throw(535, "У понятия не заполнен абсолютный код. " + clarificationMessage);
        }

        /// <summary>
        /// 410128 lies far outside the 360–535 span of its region. Regions group members by topic
        /// but do not bound their codes.
        /// </summary>
        public static object ThrowInvalidAttributeValue()
        {
            return Throw(410128, "Неверное значение для атрибута.");
        }

        #endregion

        #region Прочие ошибки БД

        public static object ThrowFileEncryptionNotSupported(string file)
        {
            return Throw(552, "Не удалось выгрузить файл [" + file + "]. Работы с зашифрованными файлами не поддерживается, расшифруйте файлы базы данных с помощью модуля управления базами данных ЛОЦМАН:PLM.");
        }

        public static object ThrowExistsFileOnOldFA()
        {
            return Throw(555, "У выгружаемых версий имеются файлы, размещённые на старом файловом архиве. Необходимо перенести файлы в новый файловый архив.");
        }
        #endregion

        #region Ошибки на матрице положения

        public static object ThrowPlacementValidationError(string placement)
        {
            return Throw(601, "Значение [" + placement + "] является некорректным для матрицы положения.");
        }

        /// <summary>
        /// The 255-character limit appears only in the text. Nothing here compares a length, so the
        /// limit must match the check that leads to this call.
        /// </summary>
        public static object ThrowBoRepresentationKeyLengthValidationError()
        {
            return Throw(602, "Идентификатор представления стандартного изделия превышает допустимую длину в 255 символов.");
        }

        #endregion

        #region Ошибки, связанные с импортом модели

        public static object ThrowIntegrationModelIsEmpty()
        {
            return Throw(653, "В запросе получена пустая модель.");
        }

        /// <summary>
        /// Marked Obsolete: calls compile with a warning.
        /// </summary>
        [System.Obsolete]
        public static object ThrowDynamicStructureRuleNotFoundInModel()
        {
            return Throw(654, "В модели отсутствует информация о правиле для отбора объектов в динамическую структуру.");
        }

        public static object ThrowMaskLinkTypeIndefined(string parent)
        {
            return Throw(655, "В запросе по маске присутствует связь с неопределённым типом от объекта [" + parent + "].");
        }

        public static object ThrowObjectConfigurationNotExistsOrNoAccess(int id)
        {
            return Throw(656, $"Объект-конфигурация с идентификатором [{id}] не существует, или создан в другом рабочем проекте и не может быть использован до сохранения в базе данных, или недостаточно прав на его просмотр.");
        }

        public static object ThrowObjectNotExistsOrUnavailable(int id)
        {
            return Throw(657, $"Объект с идентификатором [{id}] не существует или создан в другом рабочем проекте и не может быть использован до сохранения в базе данных.");
        }

        #endregion

        #region Ошибка сохранения настроек в базе

        public static object ThrowIncorrectPropertyName(string propertyName)
        {
            // propertyName is wrapped in escaped double quotes.
            return Throw(700, "Настройка базы данных с именем \"" + propertyName + "\" не существует.");
        }

        #endregion

        #region WCF-сервисы

        public static object ThrowIncorrectToChannelMode()
        {
            return Throw(741, "Недопустимый номер канала.");
        }

        #endregion

        #region Ошибки, связанные с ОСА

        public static object ThrowUserIdNotExists(int userId)
        {
            return Throw(768, $"Пользователь с идентификатором {userId} не существует.");
        }

        public static object ThrowUserNotFound(string user)
        {
            return Throw(769, "Пользователь " + user + " не найден.");
        }

        public static object ThrowRoleNotFound(string role)
        {
            return Throw(771, "Должность " + role + " не найдена.");
        }

        public static object ThrowDepNotFound(string dep)
        {
            return Throw(773, "Организационная единица " + dep + " не найдена.");
        }
        #endregion

        #endregion

        #region Ошибки, связанные с файлами

        public static object ThrowNotCreateDirFA(string path, string file)
        {
            // Path and file each go on their own line after the fixed sentence.
            return Throw(820, $"Ошибка создания каталога размещения файла на файловом архиве.\nПуть: {path}\nФайл: {file}.");
        }

        public static object ThrowPrepareOtherFile()
        {
            return Throw(832, "Подготовлен другой временный файл.");
        }

        public static object ThrowTempFileNotPrepared()
        {
            return Throw(833, "Временный файл не подготовлен к передаче.");
        }

        public static object ThrowErrorPartCRC()
        {
            return Throw(835, "Ошибка при записи файла.\nВычисленная контрольная сумма файла не совпадает с переданной.");
        }

        public static object ThrowErrorFileSize()
        {
            return Throw(836, "Ошибка при записи файла.\nРеальный размер файла отличается от ожидаемого.");
        }

        /// <summary>
        /// Shares code 837 with the name-based overload below. The size prints in bytes as a plain
        /// integer, e.g. 5368709120 gives "(5368709120 байт)".
        /// </summary>
        public static object ThrowFileSizeLimit(long size)
        {
            return Throw(837, $"Размер файла ({size} байт) больше максимального для хранения в базе данных.");
        }

        public static object ThrowFileSizeLimit(string file)
        {
            return Throw(837, "Размер файла [" + file + "] больше максимального для хранения в базе данных.");
        }

        public static object ThrowFilePathFail(string file)
        {
            return Throw(839, "Не удалось определить папку для файла [" + file + "].");
        }

        public static object ThrowFileNotFound(string file)
        {
            return Throw(840, "Файл [" + file + "] не найден.");
        }

        public static object ThrowFileNotExistsInPackage()
        {
            return Throw(842, "Файл в пакете не найден.");
        }

        #endregion

        #region Ошибки, связанные с доставкой данных

        /// <summary>
        /// range is inserted verbatim after the parameter name, so the caller chooses its notation,
        /// e.g. "[1; 100]".
        /// </summary>
        public static object ThrowArgumentRangeException(string name, string range)
        {
            return Throw(900, "Значение параметра " + name + " должно находиться в диапазоне " + range);
        }

        public static object ThrowErrorLoadXml(string reason, int line, int code)
        {
            return Throw(999, $"Ошибка загрузки xml-документа. {reason} Строка {line}. Код ошибки={code}.");
        }

        #region Ошибки, связанные с обработкой вторичного представления

        public static object ThrowNotDirSV()
        {
            return Throw(1029, "Не задана папка для хранения вторичного представления документов. Вторичное представление не добавлено.");
        }
        
        public static object ThrowFilesNotFound()
        {
            return Throw(1030, "Один или несколько файлов не найдены.");
        }

        #endregion

        #endregion

        #region Ошибки, связанные с действиями с файлами

        public static object ThrowErrorCheckSimpleSign()
        {
            return Throw(1400, "Ошибка проверки подписи: простая подпись не установлена либо повреждена.");
        }

        public static object ThrowErrorCheckStrongSign()
        {
            return Throw(1401, "Ошибка проверки подписи: усиленная подпись не установлена либо повреждена.");
        }

        public static object ThrowFileAlreadySignWithSignRole()
        {
            return Throw(1402, "Файл уже заверен подписью с указанным характером работы.");
        }

        public static object ThrowObjectAlreadySignWithSignRole()
        {
            return Throw(1403, "Объект уже заверен подписью с указанным характером работы.");
        }

        public static object ThrowStrongSignIsNotValid(string msg)
        {
            return Throw(1404, "Ошибка подписания усиленной подписью: переданная подпись повреждена или недействительна. " + msg);
        }

        public static object ThrowErrorCheckArgumentFindCount()
        {
            return Throw(1405, "Некорректно задан диапазон по количеству файлов.");
        }

        public static object ThrowErrorStrongSign(string msg)
        {
            return Throw(1406, "Произошла ошибка при работе с цифровой подписью: " + msg);
        }

        public static object ThrowErrorCheckArgumentFindSize()
        {
            return Throw(1407, "Некорректно задан диапазон по размеру файлов.");
        }

        public static object ThrowErrorCheckArgumentFindDate()
        {
            return Throw(1408, "Некорректно задан диапазон дат для поиска.");
        }

        public static object ThrowSignDoesNotContainSignRole(string signRole)
        {
            return Throw(1409, "Характер работ [" + signRole + "], указанный при подписании, отсутствует у подписантов в теле подписи.");
        }
        public static object ThrowNoRightsOnObject()
        {
            return Throw(1410, "Недостаточно прав на объект.");
        }
        /// <summary>
        /// Same code 1410 as the parameterless form; this one adds the object id.
        /// </summary>
        public static object ThrowNoRightsOnObject(int id)
        {
            return Throw(1410, $"Недостаточно прав на объект с идентификатором [{id}].");
        }

        /// <summary>
        /// Shares code 1411 with the next member, which reports a different condition.
        /// </summary>
        public static object ThrowCantOverrideStrongSign()
        {
            return Throw(1411, "Нельзя переподписать усиленную подпись простой.");
        }

        /// <summary>
        /// Both id lists must have the same element count. Code 1411 is also used for re-signing
        /// above.
        /// </summary>
        public static object ThrowVersionIdArraysLengthMismatch()
        {
            return Throw(1411, "Отличается количество элементов в списках идентификаторов версий объектов.");
        }

        #endregion

        #region операции Клиента

        public static object ThrowLM_InvalidRangeOpCode()
        {
            return Throw(6000, "Значение кода операции попадает в недопустимый диапазон.");
        }

        #endregion

        #region событийная модель

        /// <summary>
        /// The operating-system text is quoted on its own line after the source and target paths.
        /// </summary>
        public static object ThrowCopyFileError(string from, string to, string error)
        {
            return Throw(7000, $"Ошибка при копировании файла [{from}] в [{to}].\nСообщение операционной системы: \"{error}\".");
        }

        #endregion

        #region Ошибки, связанные с выполнением обработчиков событийной модели

        public static object ThrowEventHandlerInterrupt(string handlerName, string error)
        {
            return Throw(7003, "Действие прервано обработчиком события " + handlerName + ". " + error);
        }

        public static object ThrowEventHandlerFailed(string handlerName, string error)
        {
            return Throw(7004, "Действие прервано обработчиком события " + handlerName + " в результате ошибки " + error);
        }

        public static object ThrowEventHandlerTimeout(string handlerName)
        {
            return Throw(7005, "Действие прервано обработчиком события " + handlerName + " по истечению времени ожидания.");
        }

        #endregion

        public static object ThrowRecursionDetected()
        {
            return Throw(7010, "Достигнуто ограничение на глубину вложенности объектов, возможна рекурсивная зависимость.");
        }

        public static object ThrowNoRightLoadConfig()
        {
            return Throw(7115, "Пользователь не обладает правами на выгрузку/загрузку конфигурации.");
        }

        public static object ThrowVersionNotFound(int idVersion)
        {
            return Throw(7117, $"Версия id={idVersion} не найдена.");
        }

        public static object ThrowChildVersionIdNotFound(int link)
        {
            return Throw(7118, $"Не найден идентификатор версии дочернего объекта для связи с идентификатором id={link}.");
        }

        public static object ThrowInvalidArgument()
        {
            return Throw(8000, "Один или более аргументов заданы неправильно.");
        }

        public static object ThrowInvalidArgument(string argName)
        {
            return Throw(8000, "Аргумент " + argName + " задан неправильно.");
        }

        public static object ThrowInvalidArgumentType<T>(string argName)
        {
            // typeof(T).Name is the short name without namespace. T = int gives "Int32". A generic
            // type keeps its arity suffix, so T = List<int> gives "List`1".
            return Throw(8000, $"Аргумент [{argName}] задан неправильно. Ожидался тип {typeof(T).Name}.");
        }

        public static object ThrowMethodNotSupported([CallerMemberName] string method = null)
        {
            return Throw(9000, "Метод " + method + " не поддерживается.");
        }

        /// <summary>
        /// nameof ties the suggested replacement to the IPdmService member at compile time.
        /// Renaming that member without updating this line fails the build rather than leaving a
        /// stale name in the text.
        /// </summary>
        public static object ThrowMethodNotSupportedForBOCreation([CallerMemberName] string method = null)
        {
            return Throw(9001, $"Метод {method} неприменим для создания интегрированных с ПОЛИНОМ:MDM объектов. Используйте метод {nameof(IPdmService.NewBoObject)}.");
        }

        public static object ThrowMethodNotSupportedForBOUpdating([CallerMemberName] string method = null)
        {
            return Throw(9002, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM объектов. Используйте метод {nameof(IPdmService.UpdateBoObject)}.");
        }

        public static object ThrowMethodNotSupportedForNonBOAttributeUpdating(string attrName, [CallerMemberName] string method = null)
        {
            return Throw(9003, $"Метод {method} используется только для интегрированных с ПОЛИНОМ:MDM атрибутов. Атрибут [{attrName}] не интегрирован с ПОЛИНОМ:MDM. Используйте методы {nameof(IPdmService.UpAttrValue)} или {nameof(IPdmService.UpAttrValueById)}.");
        }

        public static object ThrowMethodNotSupportedForNonBOLinkAttributeUpdating(string attrName, [CallerMemberName] string method = null)
        {
            return Throw(9004, $"Метод {method} используется только для интегрированных с ПОЛИНОМ:MDM атрибутов связей. Атрибут связи [{attrName}] не интегрирован с ПОЛИНОМ:MDM. Используйте метод {nameof(IPdmService.UpLinkAttrValue)}.");
        }

        public static object ThrowNotApplicableMode(string mode, [CallerMemberName] string method = null)
        {
            return Throw(9005, $"Метод {method} в режиме {mode} неприменим в данном контексте.");
        }

        public static object ThrowMethodNotSupportedForBOInsertion([CallerMemberName] string method = null)
        {
            return Throw(9006, $"Метод {method} неприменим для вставки объектов, тип которых интегрирован с ПОЛИНОМ:MDM с настройками [Характер ассоциации 1:1, Допускается создание неассоциированных объектов]. Используйте связку методов {nameof(IPdmService.NewObject)}/{nameof(IPdmService.NewBoObject)} и {nameof(IPdmService.NewLink)}.");
        }

        public static object ThrowMethodNotSupportedForBOInsertion_ManyToOne([CallerMemberName] string method = null)
        {
            return Throw(9007, $"Метод {method} неприменим для вставки объектов, тип которых интегрирован с ПОЛИНОМ:MDM с настройками [Характер ассоциации M:1]. Используйте связку методов {nameof(IPdmService.NewObject)}/{nameof(IPdmService.NewBoObject)} и {nameof(IPdmService.NewLink)}.");
        }

        /// <summary>
        /// Both parameters carry CallerMemberName, so when neither is passed both receive the same
        /// value, the calling member's name. For the message to point at a different method, the
        /// caller must pass newMethod explicitly, and deprecatedMethod too if it should differ from
        /// the caller.
        /// </summary>
        public static object ThrowMethodNotSupportedUseNewMethod([CallerMemberName] string deprecatedMethod = null, [CallerMemberName] string newMethod = null)
        {
            return Throw(9008, $"Метод {deprecatedMethod} не поддерживается. Используйте метод {newMethod}.");
        }

        /// <summary>
        /// The suggested methods are named through nameof on PublicPdm, so they follow any rename
        /// of those members.
        /// </summary>
        public static object ThrowMethodNotSupportedForBOAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9009, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM атрибутов. Используйте методы {nameof(PublicPdm.UpAttrValueForBo)} или {nameof(PublicPdm.UpAttrValueForBoById)}.");
        }

        public static object ThrowMethodNotSupportedForBOLinkAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9010, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM атрибутов связей. Используйте метод {nameof(PublicPdm.UpLinkAttrValueForBo)}.");
        }

        public static object ThrowMethodNotSupportedForAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9011, $"Метод {method} неприменим для обновления неинтегрированных с ПОЛИНОМ:MDM атрибутов. Используйте метод {nameof(PublicPdm.AddAttrValues)}.");
        }

        public static object ThrowMethodNotSupportedForLinkAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9012, $"Метод {method} неприменим для обновления неинтегрированных с ПОЛИНОМ:MDM атрибутов связей. Используйте метод {nameof(PublicPdm.AddLinkAttrValues)}.");
        }

        #region WCF-сервисы

        /// <summary>
        /// Login failures run from 10000 to 10003. The generic failure is 10000, and the specific
        /// reasons follow in order.
        /// </summary>
        public static object ThrowUserAuthorizationFailed(string userId)
        {
            return Throw(10000, "Не удалось выполнить вход для пользователя [" + userId + "].");
        }

        public static object ThrowIncorrectLoginOrPassword(string userId)
        {
            return Throw(10001, "Не удалось выполнить вход для пользователя [" + userId + "]: неверное имя пользователя или пароль.");
        }

        public static object ThrowUserHasNoPassword(string userId)
        {
            return Throw(10002, "Не удалось выполнить вход для пользователя [" + userId + "]: в базе данных не установлен пароль для пользователя.");
        }

        /// <summary>
        /// The two literals join into one sentence, with a comma after the bracketed user id.
        /// </summary>
        public static object ThrowInvalidUserStatus(string userId)
        {
            return Throw(10003, "Не удалось выполнить вход для пользователя [" + userId + "]," +
                                " так как пользователь имеет недопустимый для работы статус.");
        }

        /// <summary>
        /// Five members share 10005 and differ only in the stated reason. The generic form at the
        /// end of the group appends the caller's message after ", ".
        /// </summary>
        public static object ThrowUserCreationFailedInvalidSqlUserFormat(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя не должно содержать управляющих символов и символа '\\'.");
        }

        public static object ThrowUserCreationFailedInvalidNtUserFormat(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя должно быть указано в формате Windows NT <domain\\username>.");
        }

        public static object ThrowUserCreationFailedAccountNotFound(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", укажите имя существующего доменного пользователя.");
        }

        public static object ThrowUserCreationFailedDomainNotAvailable(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", локальный компьютер не присоединен к домену, или домен не доступен.");
        }

        public static object ThrowUserCreationFailed(string userId, string message)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", " + message);
        }

        /// <summary>
        /// Database-level synchronisation (10006) and config-file synchronisation (10007) are
        /// separate conditions with separate codes.
        /// </summary>
        public static object ThrowIfSyncSSOByDbIsActive(string dataBaseName)
        {
            // dataBaseName is inserted bare, without brackets.
            return Throw(10006, "База данных " + dataBaseName + " находится в режиме синхронизации с ОСА.");
        }

        public static object ThrowIfSyncSSOByConfigFileIsActive(string dataBaseName)
        {
            return Throw(10007, "Сервер приложений находится в режиме синхронизации с ОСА. База данных " + dataBaseName + ".");
        }

        public static object ThrowIfUserIsSyncSSO()
        {
            return Throw(10008, "Изменение запрещено, пользователь синхронизирован с ОСА.");
        }

        public static object ThrowIfRoleIsSyncSSO()
        {
            return Throw(10009, "Изменение запрещено, роль синхронизирована с ОСА.");
        }

        public static object ThrowIfUnitIsSyncSSO()
        {
            return Throw(10010, "Изменение запрещено, подразделение синхронизировано с ОСА.");
        }

        public static object ThrowIfPostIsSyncSSO()
        {
            return Throw(10011, "Изменение запрещено, должность синхронизирована с ОСА.");
        }

        public static object ThrowSyncSSOInDbNotFound(string dataBaseName)
        {
            return Throw(10012, "Не удалось найти свойство \"Синхронизировать с ОСА\" в базе данных " + dataBaseName + ".");
        }

        /// <summary>
        /// The parameterless form reports 10013, while ThrowUserNotFound(string) reports 769. The
        /// overloads are not interchangeable for callers that test the code.
        /// </summary>
        public static object ThrowUserNotFound()
        {
            return Throw(10013, "Пользователь не найден.");
        }

        /// <summary>
        /// Reports a missing role under 10014. The two-argument ThrowGroupNotFound reports 533 for
        /// an unrelated lookup failure in the reference-data catalogue.
        /// </summary>
        public static object ThrowGroupNotFound()
        {
            return Throw(10014, "Роль не найдена.");
        }
        #endregion

        #region комплексные ошибки

        /// <summary>
        /// 400728 and 400757 sit in a region whose other codes run from 70011 to 70109.
        /// </summary>
        public static object ThrowInvalidAbsEntryPath()
        {
            return Throw(400728, "Путь абсолютного вхождения не может быть пустым.");
        }

        public static object ThrowNotAbsEntries()
        {
            return Throw(400757, "Не передано ни одного абсолютного вхождения структуры источника.");
        }

        /// <summary>
        /// errors is appended directly after the closing period with no space, so any separator or
        /// line break must come from the caller.
        /// </summary>
        public static object ThrowBpNotStarted(string errors)
        {
            return Throw(70011, "Бизнес-процесс не может быть запущен, так как в его схеме обнаружены ошибки." + errors);
        }

        /// <summary>
        /// 70101 here, 771 for the overload that names the role.
        /// </summary>
        public static object ThrowRoleNotFound()
        {
            return Throw(70101, "Должность не найдена.");
        }

        /// <summary>
        /// 70102 here, 773 for the overload that names the unit.
        /// </summary>
        public static object ThrowDepNotFound()
        {
            return Throw(70102, "Организационная единица не найдена.");
        }

        /// <summary>
        /// The id prints as a plain integer after the fixed text.
        /// </summary>
        public static object ThrowBPNotFound(int IdBProc)
        {
            return Throw(70103, $"Бизнес-процесс с идентификатором {IdBProc} не найден.");
        }

        public static object ThrowProcessNoLocked()
        {
            return Throw(70104, "Невозможно сохранить бизнес-процесс, поскольку он разблокирован (возвращен с режима редактирования).");
        }

        public static object ThrowProcessLockedUser(string userName)
        {
            return Throw(70105, "Невозможно сохранить бизнес-процесс, поскольку он заблокирован(был взят на редактирование) пользователем " + userName + ".");
        }

        /// <summary>
        /// idStage is inserted as a plain integer.
        /// </summary>
        public static object ThrowStageNotFound(int idStage)
        {
            return Throw(70106, $"Задание WorkFlow с идентификатором {idStage} не найдено.");
        }

        public static object ThrowCannotExecAutoOperation()
        {
            return Throw(70107, "Невозможно выполнить автооперацию на стороне сервера приложений.");
        }

        public static object ThrowRouteItemNotFound(int idItem)
        {
            return Throw(70108, $"Элемент маршрута с идентификатором {idItem} не найден.");
        }

        public static object ThrowTBPGroupNotFound(int idGroup)
        {
            return Throw(70109, $"Группа типовых бизнес-процессов с идентификатором {idGroup} не найдена.");
        }

        #endregion

        /// <summary>
        /// The 1000-character limit lives only in this text; any change to the real check has to be
        /// mirrored here.
        /// </summary>
        public static object ThrowCommentLengthIsTooLarge()
        {
            return Throw(70110, "Текст комментария не может превышать 1000 символов.");
        }

        public static object ThrowVersionManagerSettings()
        {
            return Throw(70111, "Ошибка десериализации настроек.");
        }

        /// <summary>
        /// type, product and version are joined with hyphens in one pair of brackets, matching the
        /// other per-object messages.
        /// </summary>
        public static object ThrowLowAccessLevel(string type, string product, string version)
        {
            return Throw(70112, $"Уровень доступа к объекту [{type}-{product}-{version}] ниже требуемого.");
        }

        /// <summary>
        /// Batch form of the per-object overload above, with the same code 70112 but no object
        /// named.
        /// </summary>
        public static object ThrowLowAccessLevel()
        {
            return Throw(70112, "Уровень доступа у части объектов ниже требуемого.");
        }

        public static object ThrowWrongVersions()
        {
            return Throw(70113, "Объекты должны быть версиями одного объекта.");
        }

        /// <summary>
        /// The four bracketed values form the key that more than one rule matched. The parent
        /// variant is 70114 and the child variant below is 70115.
        /// </summary>
        public static object ThrowParentRuleDuplicae(string mutableType, string linkType, string parentType, string parentState)
        {
            return Throw(70114,
                $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}]," +
                $" родительский тип [{parentType}], состояние родительского объекта [{parentState}]");
        }

        public static object ThrowChildRuleDuplicae(string mutableType, string linkType, string childType, string childState)
        {
            return Throw(70115,
                $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}]," +
                $" дочерний тип [{childType}], состояние дочернего объекта [{childState}]");
        }

        /// <summary>
        /// Duplicate detection here is keyed on the type and state pair shown in the text.
        /// </summary>
        public static object ThrowTokenRuleDuplicate(string tokenType, string tokenState)
        {
            return Throw(70116,
                $"Обнаружено дублирование настройки определения контрольного объекта: тип [{tokenType}], состояние [{tokenState}]");
        }

        public static object ThrowListOfValuesNotAllowedAsAttributeValue(string attrTypeName)
        {
            // attrTypeName is wrapped in escaped double quotes.
            return Throw(70117, "Невозможно задать список значений для атрибутов с типом значения \"" + attrTypeName + "\"");
        }

        /// <summary>
        /// Marked Obsolete: calls compile with a warning.
        /// </summary>
        [System.Obsolete]
        public static object ThrowInvalidAbsLinkPath()
        {
            return Throw(70118, $"Путь абсолютной связи не может быть пустым");
        }

        public static object ThrowFindSettingsVersionManager()
        {
            return Throw(70119, "Не найдены настройки управления изменениями для текущей базы данных");
        }

        /// <summary>
        /// A similarly named AttributeNotFound raises 361 with nearly the same text. The two differ
        /// by code only.
        /// </summary>
        public static object ThrowAttributeNotFound(string attributeName)
        {
            return Throw(70120, "Атрибут [" + attributeName + "] не найден");
        }

        public static object ThrowAttributeCanNotBeUsedInEffectivity(string attributeName)
        {
            return Throw(70121, "Атрибут [" + attributeName + "] имеет тип значения, который не может быть использован в применяемости");
        }

        public static object ThrowRangeOfValuesNotAllowedAsAttributeValue(string attrTypeName)
        {
            return Throw(70122, "Невозможно задать диапазон значений для атрибутов с типом значения \"" + attrTypeName + "\"");
        }

        public static object ThrowNotFoundSettingsComparisonStructures()
        {
            return Throw(70123, "Не найдены настройки сравнения электронных структур для текущей базы данных.");
        }

        public static object ThrowNotFoundRuleComparisonStructures()
        {
            return Throw(70125, $"В настройках не найдено правило для сравнения электронных структур.");
        }

        /// <summary>
        /// typeName is wrapped in double quotes rather than brackets.
        /// </summary>
        public static object ThrowRootTypeNotExist(string typeName)
        {
            return Throw(70127, $"Тип \"{typeName}\" не найден в указанном правиле сравнения среди корневых типов.");
        }
        public static object ThrowCurrentUserIsNotAdmin()
        {
            return Throw(80001, $"Текущий пользователь не является Администратором ЛОЦМАН:PLM.");
        }

        public static object ThrowWrongAliasFormat()
        {
            return Throw(80002, "Алиас должен состоять из английских букв, цифр и знака подчеркивания. Должен начинаться с буквы или знака подчеркивания.");
        }

        public static object ThrowWrongBingingRuleJsonFormat(string kind, string errorMessage)
        {
            return Throw(80003, $"Правило связывания сущности [{kind}] имеет неверный формат [{errorMessage}].");
        }

        public static object ThrowDocumentsLinkTypeDoesntExist()
        {
            return Throw(80004, $"Тип связи [Документы] отсутствует в конфигураторе. Необходимо добавить тип связи с алиасом documents");
        }

        public static object ThrowMarkerDoesntExist()
        {
            return Throw(80005, $"Маркер для вида представления отсутствут в конфигураторе. Необходимо добавить маркер с алиасом PolynomViewpoint");
        }

        /// <summary>
        /// exception must be non-null. Only its Message is copied into the text; the exception
        /// object itself is not passed to PdmException, so its type, stack and inner exceptions do
        /// not travel with the error.
        /// </summary>
        internal static object ThrowCannotGetPolynomPropertiesMetadata(System.Exception exception)
        {
            return Throw(90001, "Не удалось запросить метаданные публичных свойств справочника (" + exception.Message + ")");
        }

        internal static object ThrowPolynomPropertiesMetadataSerializationError(System.Exception exception)
        {
            return Throw(90002, $"Ошибка сериализации метаданных публичных свойств справочника (" + exception.Message + ")");
        }

        internal static object ThrowSendDocumentsError(System.Exception exception)
        {
            return Throw(90003, "При отправке документов ЛОЦМАН:PLM в ПОЛИНОМ:MDM произошла ошибка (" + exception.Message + ")");
        }

        /// <summary>
        /// Exactly one level of inner exception is folded into the text: an outer "A" with an inner
        /// "B" gives "A (B)". Deeper inner exceptions do not appear. exception must be non-null,
        /// since its Message is read before anything is thrown. The code 80004 is shared with the
        /// member below and with ThrowDocumentsLinkTypeDoesntExist.
        /// </summary>
        public static object ThrowWrongBoObjectXmlFormat(System.Exception exception)
        {
            string exceptionMessage = exception.InnerException != null
                ? $"{exception.Message} ({exception.InnerException.Message})"
                : exception.Message;

            // Same code 80004 as ThrowDocumentsLinkTypeDoesntExist and CantParseBoObjectFromXml.
            // The text carries the combined outer and inner message.
            return Throw(80004, $"Набор xml-данных для создания интегрированного с ПОЛИНОМ:MDM типа имеет неверный формат [{exceptionMessage}].");
        }

        /// <summary>
        /// Code 80004 again, for the case with no exception detail to show.
        /// </summary>
        public static object CantParseBoObjectFromXml()
        {
            return Throw(80004, "Не удалось получить набор xml-данных для создания интегрированного с ПОЛИНОМ:MDM типа.");
        }

        #region Файловые архивы

        /// <summary>
        /// Storage failures use codes from 100001 upward. Each one copies only exception.Message
        /// into the parentheses, so exception must be non-null.
        /// </summary>
        internal static object ThrowCantCreateFileStorage(string storageName, string address, System.Exception exception)
        {
            return Throw(100001, $"Не удалось создать файловый архив [{storageName}] в сервисе [{address}] ({exception.Message})");
        }

        internal static object ThrowCantGetFileFromStorage(string storageName, System.Exception exception)
        {
            return Throw(100010, $"Не удалось получить файл из файлового архива [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantSaveFileToStorage(string storageName, System.Exception exception)
        {
            return Throw(100011, $"Не удалось сохранить файл в файловом архиве [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantSaveFileToStorage(FilePath path, string storageName, System.Exception exception)
        {
            return Throw(100011, $"Не удалось сохранить файл {path} в файловом архиве [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantDeleteObjectFromStorage(System.Guid objectId, string storageName, System.Exception exception)
        {
            // The object is identified by Guid in default form, followed by the storage name and
            // the failure message.
            return Throw(100012, $"Не удалось удалить объект {objectId} из файлового архива [{storageName}] ({exception.Message})");
        }
        
        internal static object ThrowUnsuccessfulFileStorageTest(string storageName, System.Exception exception)
        {
            return Throw(100100, $"Не удалось проверить целостность файлового архива [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantDeleteJunkFiles(string storageName, System.Exception exception)
        {
            return Throw(100101, $"Не удалось удалить несогласованные файлы в файловом архиве [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantCreateStorageBackup(string storageName, System.Exception exception)
        {
            return Throw(100102, $"Не удалось создать резервную копию файлового архива [{storageName}] ({exception.Message})");
        }

        internal static object ThrowCantGetStorageBackupStatus(string storageName, System.Exception exception)
        {
            return Throw(100103, $"Не удалось получить информацию о прогрессе создания резервной копии файлового архива [{storageName}] ({exception.Message})");
        }

        #endregion
    }
}

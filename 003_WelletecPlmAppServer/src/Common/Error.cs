/*
 * Turns each known failure of the application server into a PdmException that carries a numeric
 * code and a Russian message for the user. Every helper formats its text from its arguments and
 * hands code and text to the private Throw, which throws at once, so no helper ever returns to its
 * caller. The dynamic return type lets a call sit in a return statement or an expression of any
 * type. The class keeps no state, so calls need no order. Codes are shared, though: several
 * helpers reuse one number, and the regions do not bound the numbers they hold.
 */
namespace Welletec.Plm.AppServer.Common
{
    using System.Runtime.CompilerServices;
    using Welletec.Plm.AppServer.Contracts.Models;

    /// <summary>
    /// Static holder with no fields. Each member picks a code, builds a message from its arguments
    /// and passes both to Throw. Codes are not unique to a member: overloads and unrelated helpers
    /// reuse 41, 81, 90, 92, 501, 504, 837, 1410, 1411, 8000, 10005, 70112 and 80004. A client that
    /// branches on the code alone therefore puts those cases together, and only the message tells
    /// them apart.
    /// </summary>
    internal static class Error
    {
        /// <summary>
        /// The single exit point: it builds PdmException from the code and the text and throws it,
        /// so control never comes back to the caller. The return type is dynamic, which converts
        /// implicitly to any type. That lets a caller write "return Error.ThrowNoRight();" inside a
        /// method that returns int, a collection or anything else. The method needs no return
        /// statement because its only path ends in throw.
        /// </summary>
        private static dynamic Throw(int code, string message)
        {
            throw new PdmException(code, message);
        }

        /// <summary>
        /// Code 22 with fixed text. It takes no object details, so the message does not name the
        /// object that was refused.
        /// </summary>
        public static dynamic ThrowNoRight()
        {
            return Throw(22, "Нет прав для изменения объекта.");
        }

        /// <summary>
        /// Code 24. type and product go inside square brackets through string interpolation. A null
        /// argument is written as empty text, so the message then shows [].
        /// </summary>
        public static dynamic ThrowInvalidTandTRule(string type, string product)
        {
            return Throw(24, $"Нарушение правил связывания типов [{type}]. Не добавлен объект [{product}].");
        }

        /// <summary>
        /// Code 25. The text says that document doc does not define the link named by link; both
        /// values are interpolated in brackets.
        /// </summary>
        public static dynamic ThrowInvalidDocRule(string doc, string link)
        {
            return Throw(25, $"Документ [{doc}] не определяет связку [{link}].");
        }

        /// <summary>
        /// Code 26. Its text ends like ThrowTypeNotFound's (code 60), but it opens with a sentence
        /// saying an object cannot be created. Pick this one for creation paths and
        /// ThrowTypeNotFound for plain lookups, since clients see different codes.
        /// </summary>
        public static dynamic ThrowInvalidType(string type)
        {
            return Throw(26, "Невозможно создать объект. Тип [" + type + "] отсутствует в конфигурации.");
        }

        /// <summary>
        /// Code 28, no arguments. The limit on digit positions in a version number appears only in
        /// the text; nothing here checks it.
        /// </summary>
        public static dynamic ThrowIncorrectVersion()
        {
            return Throw(28, "Невозможно изменить номер версии, позиция разряда в номере версии не должна превышать допустимые значения.");
        }

        /// <summary>
        /// Code 29. The three values are joined as [type]-[product]-[version], each in its own
        /// brackets. ThrowObjExistsInContext below puts all three inside one bracket pair instead.
        /// </summary>
        public static dynamic ThrowNewObjectInvalidVersion(string type, string product, string version)
        {
            return Throw(29, $"Невозможно создать объект [{type}]-[{product}]-[{version}], недопустимый номер версии");
        }

        /// <summary>
        /// Code 41 with no identifier. It shares the code with the int overload below, so clients
        /// cannot tell the two apart except by the text.
        /// </summary>
        public static dynamic ThrowObjNotExists()
        {
            return Throw(41, "Объект не существует.");
        }

        /// <summary>
        /// Same code 41 as the parameterless overload; the id only enters the text. For example, id
        /// 17 yields a message that ends "идентификатором 17 не существует."
        /// </summary>
        public static dynamic ThrowObjNotExists(int id)
        {
            return Throw(41, $"Объект c идентификатором {id} не существует.");
        }

        /// <summary>
        /// Code 42: the object's key attribute was not given.
        /// </summary>
        public static dynamic ThrowProductNotSpecified()
        {
            return Throw(42, "Не указан ключевой атрибут объекта.");
        }

        /// <summary>
        /// Code 43: changing a link instance is forbidden.
        /// </summary>
        public static dynamic ThrowNotChangeLink()
        {
            return Throw(43, "Запрещено изменение экземпляра связи.");
        }

        /// <summary>
        /// Code 44. The id overload below uses 45, so switching between these overloads also
        /// changes the code clients receive.
        /// </summary>
        public static dynamic ThrowLinkNotExists()
        {
            return Throw(44, "Связь не существует.");
        }

        /// <summary>
        /// Code 45, with the link id interpolated without brackets.
        /// </summary>
        public static dynamic ThrowLinkNotExists(int id)
        {
            return Throw(45, $"Связь c идентификатором {id} не существует.");
        }

        /// <summary>
        /// Code 51: the operation is refused because the object's name may not be unique.
        /// </summary>
        public static dynamic ThrowNotUniqName()
        {
            return Throw(51, "Невозможно выполнить операцию, так как название объекта может быть не уникальным.");
        }

        /// <summary>
        /// Code 52. type, product and version are joined by hyphens inside one bracket pair, for
        /// example [A-B-1].
        /// </summary>
        public static dynamic ThrowObjExistsInContext(string type, string product, string version)
        {
            return Throw(52, $"Объект [{type}-{product}-{version}] уже существует в контексте назначения.");
        }

        /// <summary>
        /// Code 53. It adds username to the object triple. The text says the object was created in
        /// another user's working project and cannot be used before it is saved to the database.
        /// </summary>
        public static dynamic ThrowObjInAnotherCheckOut(string type, string product, string version, string username)
        {
            return Throw(53, $"Объект [{type}-{product}-{version}] создан в другом рабочем проекте пользователя [{username}] и не может быть использован до сохранения в базе данных.");
        }

        /// <summary>
        /// Code 54: the object was deleted in the current working project.
        /// </summary>
        public static dynamic ThrowObjectIsDeletedInThisCheckOut(string type, string product, string version)
        {
            return Throw(54, $"Объект [{type}-{product}-{version}] был удален в текущем рабочем проекте и не может быть использован.");
        }

        /// <summary>
        /// Code 55: the object cannot be created by copying because it already exists in the
        /// database.
        /// </summary>
        public static dynamic ThrowCantCreateExistObject(string type, string product, string version)
        {
            return Throw(55, $"Объект [{type}-{product}-{version}] не может быть создан копированием, так как он существует в базе данных.");
        }

        /// <summary>
        /// Code 56 with fixed text about failing to copy a business object.
        /// </summary>
        public static dynamic ThrowCantCopyBO()
        {
            return Throw(56, "Невозможно создать копию бизнес-объекта.");
        }

        /// <summary>
        /// Code 59: the object's type does not support versions.
        /// </summary>
        public static dynamic ThrowTypeNoVersion()
        {
            return Throw(59, "Тип объекта не поддерживает создание версий.");
        }

        /// <summary>
        /// Code 60. The type name is concatenated between brackets. With +, a null name becomes
        /// empty text, not an exception.
        /// </summary>
        public static dynamic ThrowTypeNotFound(string type)
        {
            return Throw(60, "Тип [" + type + "] отсутствует в конфигурации.");
        }

        #region Ошибки 80-е

        /// <summary>
        /// Code 80 with the file name. The parameterless ThrowFileNotRegistered uses 315, so the
        /// two overloads reach clients with different codes.
        /// </summary>
        public static dynamic ThrowFileNotRegistered(string file)
        {
            return Throw(80, "Файл [" + file + "] не зарегистрирован в базе.");
        }

        /// <summary>
        /// Code 81 for an archive known by an int id. ThrowStorageNotRegistered uses the same code
        /// and text for a Guid id.
        /// </summary>
        public static dynamic ThrowAcrhiveNotRegistered(int archiveId)
        {
            return Throw(81, $"Файловый архив с идентификатором [{archiveId}] не зарегистрирован в базе.");
        }

        /// <summary>
        /// Same code 81 and wording as ThrowAcrhiveNotRegistered. The Guid is written in its
        /// default hyphenated form inside the brackets.
        /// </summary>
        public static dynamic ThrowStorageNotRegistered(System.Guid storageId)
        {
            return Throw(81, $"Файловый архив с идентификатором [{storageId}] не зарегистрирован в базе.");
        }

        /// <summary>
        /// Code 82. path is inserted through whatever text FilePath gives for string formatting,
        /// with no brackets around it. The text asks for the file to be moved to a supported
        /// archive.
        /// </summary>
        public static dynamic ThrowFileIsOnOldArchive(FilePath path)
        {
            return Throw(82, $"Файл {path} расположен на неподдерживаемом файловом архиве. Для работы с файлом необходимо выполнить перенос в поддерживаемый архив.");
        }

        /// <summary>
        /// Code 87: the named file could not be read.
        /// </summary>
        public static dynamic ThrowFileReadError(string file)
        {
            return Throw(87, "Ошибка чтения файла [" + file + "].");
        }

        /// <summary>
        /// Code 88. The text says the operation finished and only the temporary folder could not be
        /// removed. Even so, this throws, so any statements after the call in the caller do not
        /// run.
        /// </summary>
        public static dynamic ThrowCannotDelDir(string dir)
        {
            return Throw(88, "Операция завершена, но не удалось удалить временную папку [" + dir + "]. Удалите ее вручную или обратитесь к сетевому администратору.");
        }

        /// <summary>
        /// Code 89. The caller's error text is added after "]. " with no further formatting, so it
        /// should read as a full sentence.
        /// </summary>
        public static dynamic ThrowCannotRenameFile(string file, string error)
        {
            return Throw(89, "Невозможно переименовать файл [" + file + "]. " + error);
        }

        /// <summary>
        /// Code 90, shared by the five helpers that follow. This overload has fixed text saying
        /// that moving files out of old archives works only on Windows; no platform check happens
        /// here.
        /// </summary>
        public static dynamic ThrowCannotMoveFile()
        {
            return Throw(90, "Перенос файлов из старых файловых архивов поддерживается только при работе сервера приложений в среде Windows");
        }

        /// <summary>
        /// Code 90. The file name sits in brackets and the caller's error is appended after it.
        /// </summary>
        public static dynamic ThrowCannotMoveFile(string file, string error)
        {
            return Throw(90, "Ошибка переноса файла [" + file + "]. " + error);
        }

        /// <summary>
        /// Code 90 with the same text as ThrowCannotMoveFile(file, error), except that an
        /// identifier takes the place of the file name. Clients cannot tell the two apart by code
        /// or by wording.
        /// </summary>
        public static dynamic ThrowCannotMoveSecondaryView(string id, string error)
        {
            return Throw(90, "Ошибка переноса файла [" + id + "]. " + error);
        }

        /// <summary>
        /// Code 90. The text names the secondary-view file in general and then appends the caller's
        /// error.
        /// </summary>
        public static dynamic ThrowCannotMoveSecondaryView(string error)
        {
            return Throw(90, "Ошибка переноса файла вторичного представления. " + error);
        }

        /// <summary>
        /// Code 90 for a failed copy of an object's files. The int id is interpolated in brackets
        /// and error follows it.
        /// </summary>
        public static dynamic ThrowCannotTransferObjectFiles(int id, string error)
        {
            return Throw(90, $"Ошибка копирования файла(-ов) объекта [{id}]. {error}");
        }

        /// <summary>
        /// Code 91: the object is not a document.
        /// </summary>
        public static dynamic ThrowObjNotDocument()
        {
            return Throw(91, "Объект не является документом.");
        }

        /// <summary>
        /// Code 92. The fixed text lists the characters forbidden in a file name. The escaped
        /// literal shows as \/:*?"&lt;&gt;|[] in the message. Nothing here checks any name.
        /// </summary>
        public static dynamic ThrowBadFileName()
        {
            return Throw(92, "Имя файла не должно быть пустым или содержать следующие символы: \\/:*?\"<>|[].");
        }

        /// <summary>
        /// Code 92, like the parameterless overload, but the caller supplies the reason after the
        /// bracketed file name.
        /// </summary>
        public static dynamic ThrowBadFileName(string file, string error)
        {
            return Throw(92, "Ошибка в имени файла [" + file + "]. " + error);
        }

        /// <summary>
        /// Marked Obsolete, so the compiler warns at each call site, but it still throws. It shares
        /// code 93 with the string overload below.
        /// </summary>
        [System.Obsolete]
        public static dynamic ThrowBadLocalName()
        {
            return Throw(93, "Работа с файлами, размещенными в служебном каталоге LoodsmanVersionCache, запрещена.");
        }

        /// <summary>
        /// Code 93. It appends the caller's error to a fixed sentence about the relative path to a
        /// file.
        /// </summary>
        public static dynamic ThrowBadLocalName(string error)
        {
            return Throw(93, "Ошибка в относительном пути до файла. " + error);
        }

        /// <summary>
        /// Code 94: the named file is absent from the archive.
        /// </summary>
        public static dynamic ThrowFileNotExistsInArch(string file)
        {
            return Throw(94, "Отсутствует файл [" + file + "] в архиве.");
        }

        /// <summary>
        /// Code 95. The text suggests that the server account may lack access to the archive or to
        /// the user's personal folder.
        /// </summary>
        public static dynamic ThrowCanNotCopyFromArch(string file)
        {
            return Throw(95, "Невозможно скопировать файл [" + file + "] из архива. Возможно, учетная запись сервера приложений не имеет доступа к файловому архиву или личной папке пользователя.");
        }

        /// <summary>
        /// Code 96. The file name is followed by the document's type-product-version triple, which
        /// it is already registered for.
        /// </summary>
        public static dynamic ThrowFileAlreadyRegistered(string file, string type, string product, string version)
        {
            return Throw(96, $"Файл [{file}] уже зарегистрирован для документа [{type}-{product}-{version}].");
        }

        /// <summary>
        /// Code 97: a file with this name is already on the working disk.
        /// </summary>
        public static dynamic ThrowExistsFileInDir(string file)
        {
            return Throw(97, "На рабочем диске уже присутствует файл [" + file + "].");
        }

        /// <summary>
        /// Code 98: the named file cannot be found. The other "not found" helpers use 840 and 94,
        /// so choose by the code clients expect.
        /// </summary>
        public static dynamic ThrowFileNotExists(string file)
        {
            return Throw(98, "Невозможно найти файл [" + file + "].");
        }

        /// <summary>
        /// Code 99. The text forbids network or absolute paths and the characters "&lt;&gt;| in a
        /// directory name; it only states the rule.
        /// </summary>
        public static dynamic ThrowBadDirectoryName()
        {
            return Throw(99, "Имя директории не может представлять собой сетевой или абсолютный путь, а также не должно содержать следующие символы: \"<>|.");
        }

        /// <summary>
        /// Code 100. It pairs with ThrowOnlyBaseMode below: 100 means the action needs editing
        /// mode, 101 means the action is not allowed in editing mode.
        /// </summary>
        public static dynamic ThrowOnlyChangeMode()
        {
            return Throw(100, "Это действие применимо только в режиме редактирования.");
        }

        /// <summary>
        /// Code 101: the reverse case of 100, where the action cannot run while in editing mode.
        /// </summary>
        public static dynamic ThrowOnlyBaseMode()
        {
            return Throw(101, "Это действие неприменимо в режиме редактирования.");
        }

        /// <summary>
        /// Code 102: no objects were given whose changes should be saved.
        /// </summary>
        public static dynamic ThrowNoObjectsToSave()
        {
            return Throw(102, "Не заданы объекты, изменения в которых нужно сохранить");
        }

        #endregion

        #region Ошибки коннектора

        #region Ошибки 200-е

        /// <summary>
        /// Code 201: the file listing the existing databases was not found or cannot be read.
        /// ThrowNotLCIName (216) covers the case where its name is missing.
        /// </summary>
        public static dynamic ThrowLCINotFound(string name)
        {
            return Throw(201, "Не найден файл [" + name + "], содержащий информацию о существующих базах данных, либо к нему отсутствует доступ.");
        }

        /// <summary>
        /// Code 202. The message puts the server in brackets, then the account, then cause on its
        /// own line between the two \n breaks, and then advice to contact the administrator.
        /// </summary>
        public static dynamic ThrowErrorConnectToDBMS(string server, string user, string cause)
        {
            const int code = 202;
            // When user is null or empty, the account shown is the process's own, built as
            // UserDomainName + "\" + UserName. For example, user "" under DOMAIN\svc prints
            // [DOMAIN\svc]. With user "sa" it prints [sa].
            return Throw(code, $"Серверу приложений ЛОЦМАН:PLM не удалось установить соединение с сервером баз данных [{server}] от имени учетной записи [{(string.IsNullOrEmpty(user) ? System.Environment.UserDomainName + "\\" + System.Environment.UserName : user)}]:\n{cause}\nОбратитесь к администратору ЛОЦМАН:PLM для настройки соединения сервера приложений с сервером баз данных.");
        }

        /// <summary>
        /// Code 203 for a working project id that does not exist. ThrowConnectCheckOutFail (218)
        /// covers a project that exists but cannot be joined.
        /// </summary>
        public static dynamic ThrowCheckOutNotExists(int lockId)
        {
            return Throw(203, $"Обращение к несуществующему рабочему проекту [{lockId}].");
        }

        /// <summary>
        /// Code 204: the database does not exist. ThrowBaseNotFound (214) adds "or access is
        /// denied" to the same wording.
        /// </summary>
        public static dynamic ThrowBaseNotExists(string db)
        {
            return Throw(204, "База данных [" + db + "] не существует.");
        }

        /// <summary>
        /// Code 205 with one argument: there is no active connection to db to switch from. The
        /// two-argument overload uses 207.
        /// </summary>
        public static dynamic ThrowCannotChangeDb(string db)
        {
            return Throw(205, "Невозможно сменить подключение, нет активного подключения с базой данных [" + db + "].");
        }

        /// <summary>
        /// Code 206: no database connection, with fixed text. Code 100300 in the network port
        /// region carries similar wording.
        /// </summary>
        public static dynamic ThrowDbIsNotConnected()
        {
            return Throw(206, "Нет соединения с базой данных.");
        }

        /// <summary>
        /// Code 207: the switch to targetDb is refused until the current connection to db is
        /// closed.
        /// </summary>
        public static dynamic ThrowCannotChangeDb(string targetDb, string db)
        {
            return Throw(207, $"Невозможно сменить базу данных на [{targetDb}]. Необходимо закрыть текущее соединение с [{db}].");
        }

        /// <summary>
        /// Code 209. When method is omitted, the compiler fills in the name of the calling member.
        /// Called as ThrowNotSupportedMode(3) from GetData, it yields "Метод GetData не
        /// поддерживает режим 3."
        /// </summary>
        public static dynamic ThrowNotSupportedMode(int mode, [CallerMemberName] string method = null)
        {
            return Throw(209, $"Метод {method} не поддерживает режим {mode}.");
        }

        /// <summary>
        /// Code 210: no connection with the named server.
        /// </summary>
        public static dynamic ThrowNotConnect(string server)
        {
            return Throw(210, "Нет связи с [" + server + "].");
        }

        /// <summary>
        /// Code 212. The text asks the user to check access to their personal folder, because the
        /// directory for the object could not be created.
        /// </summary>
        public static dynamic ThrowNotCreateDirForCO(string dir)
        {
            return Throw(212, "Невозможно создать каталог [" + dir + "] для хранения объекта! Проверьте доступ к личной папке пользователя.");
        }

        public static dynamic ThrowNotConnectToObj()
        {
            return Throw(213, "Невозможно подключиться к объекту.");
        }

        /// <summary>
        /// Code 214. It differs from ThrowBaseNotExists (204) only by the added "or access is
        /// denied" clause.
        /// </summary>
        public static dynamic ThrowBaseNotFound(string db)
        {
            return Throw(214, "База данных [" + db + "] не существует или к ней отсутствует доступ.");
        }

        /// <summary>
        /// Code 215. Both version strings are only placed in the text; nothing is compared here, so
        /// the caller decides whether they differ.
        /// </summary>
        public static dynamic ThrowIncorrectBaseVersion(string dbVersion, string spVersion)
        {
            return Throw(215, $"Версия базы данных [{dbVersion}] не совпадает с версией сервера приложений [{spVersion}], работа невозможна.");
        }

        public static dynamic ThrowNotLCIName()
        {
            return Throw(216, "Не определено имя файла, содержащего информацию о существующих базах данных.");
        }

        /// <summary>
        /// Code 217. It takes the database's internal version plus the server's release and
        /// internal versions, and asks for a database patch no older than spVersion.
        /// </summary>
        public static dynamic ThrowIncorrectInternalDbVersion(string dbInternal, string spVersion, string spInternal)
        {
            return Throw(217, $"Версия базы данных ({dbInternal}) не совместима с версией сервера приложений, обновите базу данных патчем версии не ниже {spVersion} ({spInternal}).");
        }

        public static dynamic ThrowConnectCheckOutFail(int lockId)
        {
            return Throw(218, $"Не удалось подключиться к рабочему проекту [{lockId}].");
        }

        /// <summary>
        /// Code 300 sits in the 200s region, so a code's region is not a safe guide to its number.
        /// </summary>
        public static dynamic ThrowReplacementNotExists(int id)
        {
            return Throw(300, $"Замещение с идентификатором [{id}] не существует.");
        }

        #endregion

        #region Ошибки сетевого порта

        /// <summary>
        /// Code 100217 is a separate number from 217 (ThrowIncorrectInternalDbVersion). Clients
        /// that compare codes must match it exactly.
        /// </summary>
        public static dynamic ThrowNotAccessForBase(string db)
        {
            return Throw(100217, "Нет доступа к базе данных [" + db + "].");
        }

        /// <summary>
        /// Code 100300: a connection to the database was not established.
        /// </summary>
        public static dynamic ThrowConnectNotEstab()
        {
            return Throw(100300, "Не установлено соединение с базой данных.");
        }

        #endregion

        #region Ошибки обеспечения конфигурирования рабочего места

        /// <summary>
        /// Code 220: the personal folder for projects is missing, cannot be reached, and cannot be
        /// created.
        /// </summary>
        public static dynamic ThrowCheckDirNotExists(string dir)
        {
            return Throw(220, "Личная папка пользователя для проектов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать.");
        }

        /// <summary>
        /// Code 221 is for the personal folder that stores files. The caller's message is appended
        /// after the fixed sentence.
        /// </summary>
        public static dynamic ThrowFileDirNotExists(string dir, string message)
        {
            return Throw(221, "Личная папка пользователя для хранения файлов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать. " + message);
        }

        /// <summary>
        /// Code 222: a required setting for the default file folder is missing from the database
        /// settings.
        /// </summary>
        public static dynamic ThrowFileDirNotSet()
        {
            return Throw(222, "Отсутствует обязательный параметр \"Папка для хранения файлов по умолчанию\" в настройках базы данных ЛОЦМАН:PLM. Обратитесь к системному администратору.");
        }

        #endregion

        #region Ошибки дополнительных действий с объектом

        /// <summary>
        /// Code 309: the file cannot be extracted because it has not been saved in the database.
        /// </summary>
        public static dynamic ThrowCantExtractFile(string file)
        {
            return Throw(309, "Невозможно выгрузить [" + file + "], файл не сохранен в базе.");
        }

        /// <summary>
        /// Code 310: the same user already extracted the file in another working project, and
        /// parallel use across projects is refused.
        /// </summary>
        public static dynamic ThrowFileEditedInOtherCheckOut(string file)
        {
            return Throw(310, "Файл [" + file + "] уже был выгружен в другом рабочем проекте текущего пользователя, одновременная работа с файлом из разных рабочих проектов невозможна.");
        }

        /// <summary>
        /// Code 311: another application has locked the file, so it cannot be placed on the working
        /// disk.
        /// </summary>
        public static dynamic ThrowFileInUse(string file)
        {
            return Throw(311, "Невозможно выгрузить [" + file + "] на рабочий диск: файл заблокирован другим приложением.");
        }

        /// <summary>
        /// Code 312: the file is neither saved in the database nor present on the working disk.
        /// </summary>
        public static dynamic ThrowFileIsNewAndDeleted(string file)
        {
            return Throw(312, "Невозможно выгрузить [" + file + "] на рабочий диск: файл не сохранен в базе и отсутствует на рабочем диске.");
        }

        /// <summary>
        /// Code 313 names the file and the user whose working disk already holds it.
        /// </summary>
        public static dynamic ThrowFileCopiedByReplacementAlreadyExists(string file, string userName)
        {
            return Throw(313, $"Невозможно скопировать файл [{file}] на рабочий диск пользователя [{userName}]: файл уже выгружен.");
        }

        /// <summary>
        /// Code 315 with no file name. It differs from the string overload, which uses 80.
        /// </summary>
        public static dynamic ThrowFileNotRegistered()
        {
            return Throw(315, "Файл не зарегистрирован.");
        }

        /// <summary>
        /// Code 317: a file with the same name was extracted earlier for another document.
        /// ThrowCantRegisterUploadFile (318) is the matching refusal on registration.
        /// </summary>
        public static dynamic ThrowFileIsUnloadInOtherDocument(string file)
        {
            return Throw(317, "Невозможно выгрузить файл [" + file + "], т.к. ранее был выгружен одноименный файл в рамках работы с другим документом.");
        }

        public static dynamic ThrowCantRegisterUploadFile(string file)
        {
            return Throw(318, "Невозможно произвести регистрацию [" + file +
                    "], т.к. одноименный файл был ранее выгружен на рабочий диск пользователя в рамках работы с другим документом.");
        }

        /// <summary>
        /// Code 319: the file is open in another application. The text asks the user to close it
        /// and retry.
        /// </summary>
        public static dynamic ThrowCannotAccessFile(string file)
        {
            return Throw(319, "Файл [" + file + "] используется. Действие не может быть выполнено, так как файл открыт в другом приложении. Закройте файл и повторите операцию.");
        }

        /// <summary>
        /// Code 320. uploadId is a string and is put in brackets as given.
        /// </summary>
        public static dynamic ThrowUploadNotFound(string uploadId)
        {
            return Throw(320, "Загрузка с идентификатором [" + uploadId + "] не найдена.");
        }
        #endregion

        #region Ошибки, связанные с миграцией

        /// <summary>
        /// Codes 350 to 353 cover the data-transfer process: already running, not running, wrong
        /// process id, and missing data file.
        /// </summary>
        public static dynamic ThrowImportAlreadyStarted()
        {
            return Throw(350, "Перенос данных уже запущен.");
        }

        public static dynamic ThrowImportNotStarted()
        {
            return Throw(351, "Перенос данных не производится.");
        }

        public static dynamic ThrowImportIncorrectId()
        {
            return Throw(352, "Неверный идентификатор процесса.");
        }

        public static dynamic ThrowImportFileDataNotExists()
        {
            return Throw(353, "Не найден файл с данными.");
        }

        #endregion

        #region Прочие ошибки

        /// <summary>
        /// This helper lacks the Throw prefix but still throws, with code 360. The text states that
        /// the minimum link quantity must not exceed the maximum; no values are compared here.
        /// </summary>
        public static dynamic WrongLinkQuantity()
        {
            return Throw(360, "Некорректное значение количества связи: минимальное значение не может быть больше максимального.");
        }

        /// <summary>
        /// Code 361. ThrowAttributeNotFound uses 70120 with almost the same text and no final
        /// period, so the two reach clients with different codes.
        /// </summary>
        public static dynamic AttributeNotFound(string attributeName)
        {
            return Throw(361, "Атрибут [" + attributeName + "] не найден.");
        }

        /// <summary>
        /// An expression-bodied property, not a method. Each read runs Throw and raises code 362,
        /// so it is used without parentheses. Any tool that evaluates properties will also trigger
        /// the throw.
        /// </summary>
        public static dynamic ThrowMacroIsAllowedOnlyForEffectivityAttribute => Throw(362, "Значение по умолчанию типа \"макрос\" может быть задано только для параметра правила, связанного с атрибутом применяемости.");
        /// <summary>
        /// Also a throwing property, with code 363. It narrows the macro rule of 362 to effectivity
        /// attributes of date type.
        /// </summary>
        public static dynamic ThrowMacroIsAllowedOnlyForDateTimeAttribute => Throw(363, "Значение по умолчанию типа \"макрос\" может быть задано только для параметра правила, связанного с атрибутом применяемости типа \"Дата\"");

        /// <summary>
        /// Throwing property with code 364: the "value not set" option cannot be turned on for a
        /// rule-row parameter tied to a state.
        /// </summary>
        public static dynamic ThrowCannotEnableNoValueOptionOfRuleComponentParam => Throw(364, "Невозможно включить опцию \"Значение не задано\" для параметра строки правила, связанного с состоянием");

        /// <summary>
        /// Code 365: the attribute's value type cannot be used in a quick-access rule parameter.
        /// </summary>
        public static dynamic ThrowCannotUseAttributeAsQuickRuleParam(string attributeName)
        {
            return Throw(365, "Атрибут [" + attributeName + "] имеет тип значения, который не может быть использован в параметре с быстрым доступом.");
        }

        /// <summary>
        /// Code 366. One message covers both cases: the configuration object is missing, or the
        /// user may not view it.
        /// </summary>
        public static dynamic ThrowCannotFindConfVersionOrNoRights(int versionId)
        {
            return Throw(366, $"Объект-конфигурация с идентификатором [{versionId}] не найден или недостаточно прав на его просмотр.");
        }

        /// <summary>
        /// Code 400: the user has already registered in the system.
        /// </summary>
        public static dynamic ThrowRegInSys()
        {
            return Throw(400, "Регистрация в системе уже произведена.");
        }

        /// <summary>
        /// Code 499. description is added after the fixed sentence about reading a reference object
        /// from the database.
        /// </summary>
        public static dynamic ThrowCantGetBoDataFromDb(string description)
        {
            return Throw(499, "При получении информации о справочном объекте из БД произошла ошибка. " + description);
        }

        /// <summary>
        /// Code 500: integration with the external business-object directory is switched off for
        /// the named type.
        /// </summary>
        public static dynamic ThrowTypeHasNoPolynomIntegrationException(string type)
        {
            return Throw(500, "Для типа [" + type + "] отключена интеграция с ПОЛИНОМ:MDM.");
        }

        /// <summary>
        /// Code 501, shared by the next two helpers. This one reports a general failure to fetch
        /// reference-object data and appends description.
        /// </summary>
        public static dynamic ThrowBoServerException(string description)
        {
            return Throw(501, "При получении данных о справочном объекте произошла ошибка. " + description);
        }

        /// <summary>
        /// Code 501. displayName is concatenated without brackets into a sentence saying the
        /// directory did not answer within the wait time.
        /// </summary>
        public static dynamic ThrowBoServerTimeoutException(string displayName)
        {
            return Throw(501, "Невозможно сформировать ключевой атрибут. Справочник бизнес-объектов " + displayName +
                              " не предоставил ответ в течении установленного времени ожидания");
        }

        /// <summary>
        /// Code 501, like the two helpers above. Here the link between type and the directory
        /// displayName has no class assigned, so the key attribute cannot be formed.
        /// </summary>
        public static dynamic ThrowTypeServerHasNoClassesException(string type, string displayName)
        {
            return Throw(501, $"Невозможно сформировать ключевой атрибут. Связи типа [{type}] со справочником [{displayName}] не назначен ни один класс.");
        }

        /// <summary>
        /// Code 502. Three interpolated pieces are joined with +, and each ends in a space so the
        /// sentences stay apart. The directory's state value boState comes last.
        /// </summary>
        public static dynamic ThrowBoCannotSyncState(string type, string location, string boState)
        {
            return Throw(502, $"Синхронизация с данными справочника и создание объекта невозможны. " +
                              $"Не удалось установить соответствие между состоянием типа {type} " +
                              $"и атрибутами объекта справочника {location}. Значение справочника: {boState}.");
        }

        /// <summary>
        /// Code 503: the key attribute could not be formed because data about the directory object
        /// could not be read. description is appended.
        /// </summary>
        public static dynamic ThrowBoObjectLookupError(string description)
        {
            return Throw(503, "Невозможно сформировать ключевой атрибут. Ошибка извлечения данных об объекте из справочника. " + description);
        }

        /// <summary>
        /// Code 504. ThrowUpdatingOfKeyAttributeIsNotAcceptable reuses this number for an unrelated
        /// case, so only the text tells them apart.
        /// </summary>
        public static dynamic ThrowBoClassLookupError(string classId)
        {
            return Throw(504, "Невозможно сформировать ключевой атрибут. Отсутствует правило формирования ключевого атрибута для объектов класса справочника [" + classId + "].");
        }

        /// <summary>
        /// Code 504 again, this time for a key attribute changed while a version is updated.
        /// </summary>
        public static dynamic ThrowUpdatingOfKeyAttributeIsNotAcceptable(string product)
        {
            return Throw(504, "Изменение ключевого атрибута при обновлении версии объекта [" + product + "] не допускается.");
        }

        /// <summary>
        /// Code 505: the directory has no object with this location.
        /// </summary>
        public static dynamic ThrowInvalidLocation(string location)
        {
            return Throw(505, "Объект с идентификатором [" + location + "] отсутствует в справочнике.");
        }

        /// <summary>
        /// Code 506: the object has no directory key, so it cannot be synchronised.
        /// </summary>
        public static dynamic ThrowObjectHasNoLocation(string type, string product)
        {
            return Throw(506, $"Невозможно выполнить синхронизацию объекта [{type}-{product}], отсутствует ключ справочника бизнес-объектов.");
        }

        /// <summary>
        /// Code 507: the child type of the link could not be found.
        /// </summary>
        public static dynamic ThrowCantFindChildTypeForLink(int linkId)
        {
            return Throw(507, $"Для связи с идентификатором [{linkId}] не удалось определить дочерний тип.");
        }

        /// <summary>
        /// Code 508 prints both the product and the version id, with versionId shown as "id = N".
        /// </summary>
        public static dynamic ThrowCannotSyncNonBoObject(string product, int versionId)
        {
            return Throw(508, $"Синхронизация с данными справочника невозможна. Объект [{product} с id = {versionId}] не интегрирован с ПОЛИНОМ:MDM.");
        }

        /// <summary>
        /// Code 511 names the directory server, the user whose authorisation failed, and
        /// description, followed by a final period.
        /// </summary>
        public static dynamic ThrowBoServerCreationError(string boServer, string user, string description)
        {
            return Throw(511, $"Нет связи со справочником бизнес-объектов [{boServer}]. Ошибка авторизации пользователя {user}. {description}.");
        }

        public static dynamic ThrowNotConnectMeasur()
        {
            return Throw(512, "Нет связи со справочником единиц измерений.");
        }

        /// <summary>
        /// Code 513: replacing one reference object with another is refused when their types
        /// differ.
        /// </summary>
        public static dynamic ThrowCantReplaceBoObject()
        {
            return Throw(513, "Операция замены одного справочного объекта на другой не поддерживает замену объектов, типы которых различаются.");
        }

        /// <summary>
        /// Code 514: the version is not an integrated reference object.
        /// </summary>
        public static dynamic ThrowIsNotABoObject(int versionId)
        {
            return Throw(514, $"Объект с идентификатором версии id = {versionId} не является интегрированным справочным объектом.");
        }

        public static dynamic ThrowBoObjectNotFoundError(string location)
        {
            return Throw(515, "Ошибка извлечения данных об объекте из справочника по идентификатору. " + location);
        }

        /// <summary>
        /// Code 516 combines location and versionId, for example "location = X и id = 5".
        /// </summary>
        public static dynamic ThrowBoObjectNotFoundInDatabaseError(string location, int versionId)
        {
            return Throw(516, $"Данные о версии справочного объекта c location = {location} и id = {versionId} не найдены.");
        }

        /// <summary>
        /// Code 517: the classification properties for location could not be read. error is shown
        /// in parentheses.
        /// </summary>
        public static dynamic ThrowClassificationPropertiesError(string location, string error)
        {
            return Throw(517, $"Ошибка извлечения классификационных свойств объекта из справочника по идентификатору [{location}]. ({error})");
        }

        /// <summary>
        /// Codes 518 to 535 cover failures of binding rules and lookups in the external directory.
        /// Most of them name the type, group and concept that make up the rule.
        /// </summary>
        public static dynamic ThrowKeyAttrBindingRuleNotFound(string type, string groupName, string conceptName)
        {
            return Throw(518, $"Для правила связывания типа [{type}-{groupName}-{conceptName}] не найдено правило связывания ключевого атрибута.");
        }

        public static dynamic ThrowCantGetKeyAttrValue(string type, string groupName, string conceptName)
        {
            return Throw(519, $"Не удалось подобрать значение ключевого атрибута типа по правилу связывания [{type}-{groupName}-{conceptName}]");
        }

        /// <summary>
        /// Code 520. The attribute name comes after the type with a closing bracket but no opening
        /// one, exactly as written.
        /// </summary>
        public static dynamic ThrowAttrBindingRuleNotFound(string type, string attrName)
        {
            return Throw(520, $"Для типа [{type}] не найдено правило связывания независимого атрибута {attrName}].");
        }

        /// <summary>
        /// Code 521: processing of the document's secondary view failed.
        /// </summary>
        public static dynamic ThrowErrorSV(string doc)
        {
            return Throw(521, "Ошибка обработки вторичного представления документа: [" + doc + "].");
        }

        /// <summary>
        /// Code 522 for an attribute and 523 (below) for a state. Each puts the caller's error in
        /// parentheses.
        /// </summary>
        public static dynamic ThrowAttrBindingRuleError(string attrName, string error)
        {
            return Throw(522, $"При получении атрибута [{attrName}] по правилу связывания произошла ошибка ({error}).");
        }

        public static dynamic ThrowStateBindingRuleError(string typeName, string error)
        {
            return Throw(523, $"При получении состояния для типа [{typeName}] по правилу связывания произошла ошибка ({error}).");
        }

        /// <summary>
        /// Code 524: no type binding rule was found for the version id.
        /// </summary>
        public static dynamic ThrowVersionBindingRuleNotFound(int versionId)
        {
            return Throw(524, $"Для версии объекта [{versionId}] не найдено правило связывания типа.");
        }

        public static dynamic ThrowStateBindingRuleNotFound(string type, string groupName, string conceptName)
        {
            return Throw(525, $"Для правила связывания типа [{type}-{groupName}-{conceptName}] не найдено правило связывания состояния.");
        }

        public static dynamic ThrowObjectDoesntMatchAnyTypeBindingRule(string type)
        {
            return Throw(526, "Не удалось подобрать правило связывания типа [" + type + "] для объекта ПОЛИНОМ:MDM.");
        }

        public static dynamic ThrowObjectDoesntMatchAnyQuantityBindingRule(string linkName)
        {
            return Throw(527, "Не удалось подобрать правило связывания количества для связи [" + linkName + "].");
        }

        public static dynamic ThrowLinkDoesntSetInBindingRule()
        {
            return Throw(528, "В пути правила связывания отсутствуют данные о связи ПОЛИНОМ:MDM.");
        }

        public static dynamic ThrowLinkInPathDoesntSetInBindingRule()
        {
            // Code 529 extends 528's text with the rule that the last element of the path must be
            // a link of the external directory.
            return Throw(529, "В пути правила связывания отсутствуют данные о связи ПОЛИНОМ:MDM. В пути правила связывания связи типа ЛОЦМАН:PLM последний элемент должен быть связью ПОЛИНОМ:MDM.");
        }

        public static dynamic ThrowLinkInPathCouldNotBeDocument()
        {
            return Throw(530, "В пути правила связывания связи типа ЛОЦМАН:PLM не должно быть связи типа документ.");
        }

        public static dynamic ThrowCantFindLinkedObject()
        {
            return Throw(531, "Не удалось найти подходящий связанный объект ПОЛИНОМ:MDM по правилу связывания.");
        }

        /// <summary>
        /// Code 532. clarificationMessage is appended after the bracketed full code.
        /// ThrowGroupNotFound(location, ...) follows the same pattern with 533.
        /// </summary>
        public static dynamic ThrowConceptNotFound(string fullcode, string clarificationMessage)
        {
            return Throw(532, "Не удалось найти понятие ПОЛИНОМ:MDM по идентификатору [" + fullcode + "]. " + clarificationMessage);
        }

        public static dynamic ThrowGroupNotFound(string location, string clarificationMessage)
        {
            return Throw(533, "Не удалось найти группу, каталог или справочник ПОЛИНОМ:MDM по идентификатору [" + location + "]. " + clarificationMessage);
        }

        public static dynamic ThrowLinkQuantityBindingRuleNotFound()
        {
            return Throw(534, "Не найдено правило связывания количества связи типов.");
        }

        /// <summary>
        /// Code 535: the concept's absolute code is empty, followed by the caller's clarification.
        /// </summary>
        public static dynamic ThrowConceptAbsoluteCodeIsEmpty(string clarificationMessage)
        {
            return Throw(535, "У понятия не заполнен абсолютный код. " + clarificationMessage);
        }

        /// <summary>
        /// Code 410128: an attribute value is invalid, with fixed text and no attribute name.
        /// </summary>
        public static dynamic ThrowInvalidAttributeValue()
        {
            return Throw(410128, "Неверное значение для атрибута.");
        }

        #endregion

        #region Прочие ошибки БД

        /// <summary>
        /// Code 552: encrypted database files cannot be extracted until the database files are
        /// decrypted.
        /// </summary>
        public static dynamic ThrowFileEncryptionNotSupported(string file)
        {
            return Throw(552, "Не удалось выгрузить файл [" + file + "]. Работы с зашифрованными файлами не поддерживается, расшифруйте файлы базы данных с помощью модуля управления базами данных ЛОЦМАН:PLM.");
        }

        /// <summary>
        /// Code 555: some versions being extracted have files on the old archive, which must be
        /// moved first.
        /// </summary>
        public static dynamic ThrowExistsFileOnOldFA()
        {
            return Throw(555, "У выгружаемых версий имеются файлы, размещённые на старом файловом архиве. Необходимо перенести файлы в новый файловый архив.");
        }
        #endregion

        #region Ошибки на матрице положения

        /// <summary>
        /// Code 601: the given value is invalid for a placement matrix.
        /// </summary>
        public static dynamic ThrowPlacementValidationError(string placement)
        {
            return Throw(601, "Значение [" + placement + "] является некорректным для матрицы положения.");
        }

        /// <summary>
        /// Code 602. The 255-character limit appears only in the text; no length is measured here.
        /// </summary>
        public static dynamic ThrowBoRepresentationKeyLengthValidationError()
        {
            return Throw(602, "Идентификатор представления стандартного изделия превышает допустимую длину в 255 символов.");
        }

        #endregion

        #region Ошибки, связанные с импортом модели

        /// <summary>
        /// Code 653: the request carried an empty model.
        /// </summary>
        public static dynamic ThrowIntegrationModelIsEmpty()
        {
            return Throw(653, "В запросе получена пустая модель.");
        }

        /// <summary>
        /// Marked Obsolete, so callers get a compiler warning; it still throws code 654.
        /// </summary>
        [System.Obsolete]
        public static dynamic ThrowDynamicStructureRuleNotFoundInModel()
        {
            return Throw(654, "В модели отсутствует информация о правиле для отбора объектов в динамическую структуру.");
        }

        public static dynamic ThrowMaskLinkTypeIndefined(string parent)
        {
            return Throw(655, "В запросе по маске присутствует связь с неопределённым типом от объекта [" + parent + "].");
        }

        /// <summary>
        /// Code 656. One message lists three possible causes: the object does not exist, it belongs
        /// to another working project, or the user lacks view rights.
        /// </summary>
        public static dynamic ThrowObjectConfigurationNotExistsOrNoAccess(int id)
        {
            return Throw(656, $"Объект-конфигурация с идентификатором [{id}] не существует, или создан в другом рабочем проекте и не может быть использован до сохранения в базе данных, или недостаточно прав на его просмотр.");
        }

        /// <summary>
        /// Code 657 is the version of 656 for ordinary objects and drops the clause about rights.
        /// </summary>
        public static dynamic ThrowObjectNotExistsOrUnavailable(int id)
        {
            return Throw(657, $"Объект с идентификатором [{id}] не существует или создан в другом рабочем проекте и не может быть использован до сохранения в базе данных.");
        }

        #endregion

        #region Ошибка сохранения настроек в базе

        /// <summary>
        /// Code 700. The property name sits in double quotes instead of the brackets most other
        /// helpers use.
        /// </summary>
        public static dynamic ThrowIncorrectPropertyName(string propertyName)
        {
            return Throw(700, "Настройка базы данных с именем \"" + propertyName + "\" не существует.");
        }

        #endregion

        #region WCF-сервисы

        /// <summary>
        /// Code 741: the channel number is invalid.
        /// </summary>
        public static dynamic ThrowIncorrectToChannelMode()
        {
            return Throw(741, "Недопустимый номер канала.");
        }

        #endregion

        #region Ошибки, связанные с ОСА

        /// <summary>
        /// Codes 768 to 773 take a user id or a name. The parameterless ThrowUserNotFound,
        /// ThrowRoleNotFound and ThrowDepNotFound use 10013, 70101 and 70102 instead.
        /// </summary>
        public static dynamic ThrowUserIdNotExists(int userId)
        {
            return Throw(768, $"Пользователь с идентификатором {userId} не существует.");
        }

        public static dynamic ThrowUserNotFound(string user)
        {
            return Throw(769, "Пользователь " + user + " не найден.");
        }

        public static dynamic ThrowRoleNotFound(string role)
        {
            return Throw(771, "Должность " + role + " не найдена.");
        }

        public static dynamic ThrowDepNotFound(string dep)
        {
            return Throw(773, "Организационная единица " + dep + " не найдена.");
        }
        #endregion

        #endregion

        #region Ошибки, связанные с файлами

        /// <summary>
        /// Code 820. The message uses \n to put the path and the file on separate lines below the
        /// heading sentence.
        /// </summary>
        public static dynamic ThrowNotCreateDirFA(string path, string file)
        {
            return Throw(820, $"Ошибка создания каталога размещения файла на файловом архиве.\nПуть: {path}\nФайл: {file}.");
        }

        /// <summary>
        /// Code 832: a different temporary file was prepared. ThrowTempFileNotPrepared (833) is the
        /// case where none is ready.
        /// </summary>
        public static dynamic ThrowPrepareOtherFile()
        {
            return Throw(832, "Подготовлен другой временный файл.");
        }

        public static dynamic ThrowTempFileNotPrepared()
        {
            return Throw(833, "Временный файл не подготовлен к передаче.");
        }

        /// <summary>
        /// Code 835. It reports in two lines that the computed checksum does not match the one
        /// passed in; nothing is computed here.
        /// </summary>
        public static dynamic ThrowErrorPartCRC()
        {
            return Throw(835, "Ошибка при записи файла.\nВычисленная контрольная сумма файла не совпадает с переданной.");
        }

        /// <summary>
        /// Code 836: the actual file size differs from the expected size.
        /// </summary>
        public static dynamic ThrowErrorFileSize()
        {
            return Throw(836, "Ошибка при записи файла.\nРеальный размер файла отличается от ожидаемого.");
        }

        /// <summary>
        /// Code 837 with the size in bytes. For example, size 5000000 gives "(5000000 байт)". The
        /// string overload below shares the code.
        /// </summary>
        public static dynamic ThrowFileSizeLimit(long size)
        {
            return Throw(837, $"Размер файла ({size} байт) больше максимального для хранения в базе данных.");
        }

        /// <summary>
        /// Code 837 with the file name instead of a byte count.
        /// </summary>
        public static dynamic ThrowFileSizeLimit(string file)
        {
            return Throw(837, "Размер файла [" + file + "] больше максимального для хранения в базе данных.");
        }

        /// <summary>
        /// Code 839: the folder for the file could not be determined.
        /// </summary>
        public static dynamic ThrowFilePathFail(string file)
        {
            return Throw(839, "Не удалось определить папку для файла [" + file + "].");
        }

        /// <summary>
        /// Code 840. It differs from ThrowFileNotExists (98) and ThrowFileNotExistsInArch (94) in
        /// code.
        /// </summary>
        public static dynamic ThrowFileNotFound(string file)
        {
            return Throw(840, "Файл [" + file + "] не найден.");
        }

        public static dynamic ThrowFileNotExistsInPackage()
        {
            return Throw(842, "Файл в пакете не найден.");
        }

        #endregion

        #region Ошибки, связанные с доставкой данных

        /// <summary>
        /// Code 900. name and range are inserted as given, for example name "count" and range
        /// "1..10".
        /// </summary>
        public static dynamic ThrowArgumentRangeException(string name, string range)
        {
            return Throw(900, "Значение параметра " + name + " должно находиться в диапазоне " + range);
        }

        /// <summary>
        /// Code 999 gives the XML load reason, then the line number, then the error code as "Код
        /// ошибки=N".
        /// </summary>
        public static dynamic ThrowErrorLoadXml(string reason, int line, int code)
        {
            return Throw(999, $"Ошибка загрузки xml-документа. {reason} Строка {line}. Код ошибки={code}.");
        }

        #region Ошибки, связанные с обработкой вторичного представления

        /// <summary>
        /// Code 1029: no folder is set for documents' secondary views, so the secondary view is not
        /// added.
        /// </summary>
        public static dynamic ThrowNotDirSV()
        {
            return Throw(1029, "Не задана папка для хранения вторичного представления документов. Вторичное представление не добавлено.");
        }
        
        /// <summary>
        /// Code 1030: one or more files were not found, with no names.
        /// </summary>
        public static dynamic ThrowFilesNotFound()
        {
            return Throw(1030, "Один или несколько файлов не найдены.");
        }

        #endregion

        #endregion

        #region Ошибки, связанные с действиями с файлами

        /// <summary>
        /// Codes 1400 and 1401 are for failed simple and strong signature checks. 1402 and 1403
        /// refuse a second signature with the same work role on a file or an object.
        /// </summary>
        public static dynamic ThrowErrorCheckSimpleSign()
        {
            return Throw(1400, "Ошибка проверки подписи: простая подпись не установлена либо повреждена.");
        }

        public static dynamic ThrowErrorCheckStrongSign()
        {
            return Throw(1401, "Ошибка проверки подписи: усиленная подпись не установлена либо повреждена.");
        }

        public static dynamic ThrowFileAlreadySignWithSignRole()
        {
            return Throw(1402, "Файл уже заверен подписью с указанным характером работы.");
        }

        public static dynamic ThrowObjectAlreadySignWithSignRole()
        {
            return Throw(1403, "Объект уже заверен подписью с указанным характером работы.");
        }

        /// <summary>
        /// Code 1404. The caller's msg is added after the fixed sentence saying the strong
        /// signature is damaged or invalid.
        /// </summary>
        public static dynamic ThrowStrongSignIsNotValid(string msg)
        {
            return Throw(1404, "Ошибка подписания усиленной подписью: переданная подпись повреждена или недействительна. " + msg);
        }

        /// <summary>
        /// Codes 1405, 1407 and 1408 cover badly given search ranges for file count, file size and
        /// date.
        /// </summary>
        public static dynamic ThrowErrorCheckArgumentFindCount()
        {
            return Throw(1405, "Некорректно задан диапазон по количеству файлов.");
        }

        /// <summary>
        /// Code 1406 adds msg straight after the colon and a space.
        /// </summary>
        public static dynamic ThrowErrorStrongSign(string msg)
        {
            return Throw(1406, "Произошла ошибка при работе с цифровой подписью: " + msg);
        }

        public static dynamic ThrowErrorCheckArgumentFindSize()
        {
            return Throw(1407, "Некорректно задан диапазон по размеру файлов.");
        }

        public static dynamic ThrowErrorCheckArgumentFindDate()
        {
            return Throw(1408, "Некорректно задан диапазон дат для поиска.");
        }

        /// <summary>
        /// Code 1409: the given work role is missing among the signers in the signature body.
        /// </summary>
        public static dynamic ThrowSignDoesNotContainSignRole(string signRole)
        {
            return Throw(1409, "Характер работ [" + signRole + "], указанный при подписании, отсутствует у подписантов в теле подписи.");
        }
        /// <summary>
        /// Code 1410 without an id. The int overload below shares the code and only adds the id in
        /// brackets.
        /// </summary>
        public static dynamic ThrowNoRightsOnObject()
        {
            return Throw(1410, "Недостаточно прав на объект.");
        }
        public static dynamic ThrowNoRightsOnObject(int id)
        {
            return Throw(1410, $"Недостаточно прав на объект с идентификатором [{id}].");
        }

        /// <summary>
        /// Code 1411. ThrowVersionIdArraysLengthMismatch reuses it for a mismatch in list lengths,
        /// so clients must read the text to tell these apart.
        /// </summary>
        public static dynamic ThrowCantOverrideStrongSign()
        {
            return Throw(1411, "Нельзя переподписать усиленную подпись простой.");
        }

        /// <summary>
        /// Code 1411 again, for lists of version ids whose element counts differ; nothing here
        /// counts them.
        /// </summary>
        public static dynamic ThrowVersionIdArraysLengthMismatch()
        {
            return Throw(1411, "Отличается количество элементов в списках идентификаторов версий объектов.");
        }

        #endregion

        #region операции Клиента

        /// <summary>
        /// Code 6000: the operation code falls in a range that is not allowed.
        /// </summary>
        public static dynamic ThrowLM_InvalidRangeOpCode()
        {
            return Throw(6000, "Значение кода операции попадает в недопустимый диапазон.");
        }

        #endregion

        #region событийная модель

        /// <summary>
        /// Code 7000. from and to are in brackets, and the system message is put in quotes on a new
        /// line.
        /// </summary>
        public static dynamic ThrowCopyFileError(string from, string to, string error)
        {
            return Throw(7000, $"Ошибка при копировании файла [{from}] в [{to}].\nСообщение операционной системы: \"{error}\".");
        }

        #endregion

        #region Ошибки, связанные с выполнением обработчиков событийной модели

        /// <summary>
        /// Codes 7003 to 7005 name the event handler that stopped the action: by interrupt with its
        /// reason, by failure with the error, or by timeout.
        /// </summary>
        public static dynamic ThrowEventHandlerInterrupt(string handlerName, string error)
        {
            return Throw(7003, "Действие прервано обработчиком события " + handlerName + ". " + error);
        }

        public static dynamic ThrowEventHandlerFailed(string handlerName, string error)
        {
            return Throw(7004, "Действие прервано обработчиком события " + handlerName + " в результате ошибки " + error);
        }

        public static dynamic ThrowEventHandlerTimeout(string handlerName)
        {
            return Throw(7005, "Действие прервано обработчиком события " + handlerName + " по истечению времени ожидания.");
        }

        #endregion

        /// <summary>
        /// Code 7010: the nesting-depth limit was reached, which may point to a recursive
        /// dependency. The depth is not tracked here.
        /// </summary>
        public static dynamic ThrowRecursionDetected()
        {
            return Throw(7010, "Достигнуто ограничение на глубину вложенности объектов, возможна рекурсивная зависимость.");
        }

        public static dynamic ThrowNoRightLoadConfig()
        {
            return Throw(7115, "Пользователь не обладает правами на выгрузку/загрузку конфигурации.");
        }

        /// <summary>
        /// Code 7117 shows the version id as "id=N".
        /// </summary>
        public static dynamic ThrowVersionNotFound(int idVersion)
        {
            return Throw(7117, $"Версия id={idVersion} не найдена.");
        }

        /// <summary>
        /// Code 7118: no child version id was found for the given link id.
        /// </summary>
        public static dynamic ThrowChildVersionIdNotFound(int link)
        {
            return Throw(7118, $"Не найден идентификатор версии дочернего объекта для связи с идентификатором id={link}.");
        }

        /// <summary>
        /// Code 8000, shared by the two overloads below; the argument forms only add names to the
        /// text.
        /// </summary>
        public static dynamic ThrowInvalidArgument()
        {
            return Throw(8000, "Один или более аргументов заданы неправильно.");
        }

        public static dynamic ThrowInvalidArgument(string argName)
        {
            return Throw(8000, "Аргумент " + argName + " задан неправильно.");
        }

        /// <summary>
        /// Code 8000. typeof(T).Name gives the short type name, so T = int prints "Ожидался тип
        /// Int32". A generic such as List&lt;int&gt; prints "List`1".
        /// </summary>
        public static dynamic ThrowInvalidArgumentType<T>(string argName)
        {
            return Throw(8000, $"Аргумент [{argName}] задан неправильно. Ожидался тип {typeof(T).Name}.");
        }

        /// <summary>
        /// Code 9000. When method is omitted, the compiler puts in the calling member's name, so a
        /// call from Foo reads "Метод Foo не поддерживается."
        /// </summary>
        public static dynamic ThrowMethodNotSupported([CallerMemberName] string method = null)
        {
            return Throw(9000, "Метод " + method + " не поддерживается.");
        }

        /// <summary>
        /// Codes 9001 to 9012 all take the calling member's name by default and point the caller to
        /// the method to use instead, named in the message.
        /// </summary>
        public static dynamic ThrowMethodNotSupportedForBOCreation([CallerMemberName] string method = null)
        {
            return Throw(9001, $"Метод {method} неприменим для создания интегрированных с ПОЛИНОМ:MDM объектов. Используйте метод NewBoObject.");
        }

        public static dynamic ThrowMethodNotSupportedForBOUpdating([CallerMemberName] string method = null)
        {
            return Throw(9002, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM объектов. Используйте метод UpdateBoObject.");
        }

        public static dynamic ThrowMethodNotSupportedForNonBOAttributeUpdating(string attrName, [CallerMemberName] string method = null)
        {
            return Throw(9003, $"Метод {method} используется только для интегрированных с ПОЛИНОМ:MDM атрибутов. Атрибут [{attrName}] не интегрирован с ПОЛИНОМ:MDM. Используйте методы UpAttrValue или UpAttrValueById.");
        }

        public static dynamic ThrowMethodNotSupportedForNonBOLinkAttributeUpdating(string attrName, [CallerMemberName] string method = null)
        {
            return Throw(9004, $"Метод {method} используется только для интегрированных с ПОЛИНОМ:MDM атрибутов связей. Атрибут связи [{attrName}] не интегрирован с ПОЛИНОМ:MDM. Используйте метод UpLinkAttrValue.");
        }

        public static dynamic ThrowNotApplicableMode(string mode, [CallerMemberName] string method = null)
        {
            return Throw(9005, $"Метод {method} в режиме {mode} неприменим в данном контексте.");
        }

        public static dynamic ThrowMethodNotSupportedForBOInsertion([CallerMemberName] string method = null)
        {
            return Throw(9006, $"Метод {method} неприменим для вставки объектов, тип которых интегрирован с ПОЛИНОМ:MDM с настройками [Характер ассоциации 1:1, Допускается создание неассоциированных объектов]. Используйте связку методов NewObject/NewBoObject и NewLink.");
        }

        public static dynamic ThrowMethodNotSupportedForBOInsertion_ManyToOne([CallerMemberName] string method = null)
        {
            return Throw(9007, $"Метод {method} неприменим для вставки объектов, тип которых интегрирован с ПОЛИНОМ:MDM с настройками [Характер ассоциации M:1]. Используйте связку методов NewObject/NewBoObject и NewLink.");
        }

        /// <summary>
        /// Code 9008. Both parameters default to the caller's name, so omitting both names the same
        /// method twice. Pass newMethod by name to show the replacement.
        /// </summary>
        public static dynamic ThrowMethodNotSupportedUseNewMethod([CallerMemberName] string deprecatedMethod = null, [CallerMemberName] string newMethod = null)
        {
            return Throw(9008, $"Метод {deprecatedMethod} не поддерживается. Используйте метод {newMethod}.");
        }

        public static dynamic ThrowMethodNotSupportedForBOAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9009, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM атрибутов. Используйте методы UpAttrValueForBo или UpAttrValueForBoById.");
        }

        public static dynamic ThrowMethodNotSupportedForBOLinkAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9010, $"Метод {method} неприменим для обновления интегрированных с ПОЛИНОМ:MDM атрибутов связей. Используйте метод UpLinkAttrValueForBo.");
        }

        public static dynamic ThrowMethodNotSupportedForAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9011, $"Метод {method} неприменим для обновления неинтегрированных с ПОЛИНОМ:MDM атрибутов. Используйте метод AddAttrValues.");
        }

        public static dynamic ThrowMethodNotSupportedForLinkAttributeUpdating([CallerMemberName] string method = null)
        {
            return Throw(9012, $"Метод {method} неприменим для обновления неинтегрированных с ПОЛИНОМ:MDM атрибутов связей. Используйте метод AddLinkAttrValues.");
        }

        #region WCF-сервисы

        /// <summary>
        /// Codes 10000 to 10003 are login failures for userId: a general failure, wrong login or
        /// password, no password set, and a status that does not allow work.
        /// </summary>
        public static dynamic ThrowUserAuthorizationFailed(string userId)
        {
            return Throw(10000, "Не удалось выполнить вход для пользователя [" + userId + "].");
        }

        public static dynamic ThrowIncorrectLoginOrPassword(string userId)
        {
            return Throw(10001, "Не удалось выполнить вход для пользователя [" + userId + "]: неверное имя пользователя или пароль.");
        }

        public static dynamic ThrowUserHasNoPassword(string userId)
        {
            return Throw(10002, "Не удалось выполнить вход для пользователя [" + userId + "]: в базе данных не установлен пароль для пользователя.");
        }

        public static dynamic ThrowInvalidUserStatus(string userId)
        {
            // The two literals are joined with +, and the second begins with a space so the
            // sentence reads on.
            return Throw(10003, "Не удалось выполнить вход для пользователя [" + userId + "]," +
                                " так как пользователь имеет недопустимый для работы статус.");
        }

        /// <summary>
        /// Code 10005 is shared by the five user-creation helpers. Only the reason after userId
        /// differs, whether fixed here or supplied as message.
        /// </summary>
        public static dynamic ThrowUserCreationFailedInvalidSqlUserFormat(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя не должно содержать управляющих символов и символа '\\'.");
        }

        public static dynamic ThrowUserCreationFailedInvalidNtUserFormat(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя должно быть указано в формате Windows NT <domain\\username>.");
        }

        public static dynamic ThrowUserCreationFailedAccountNotFound(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", укажите имя существующего доменного пользователя.");
        }

        public static dynamic ThrowUserCreationFailedDomainNotAvailable(string userId)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", локальный компьютер не присоединен к домену, или домен не доступен.");
        }

        public static dynamic ThrowUserCreationFailed(string userId, string message)
        {
            return Throw(10005, "Не удалось создать пользователя " + userId + ", " + message);
        }

        /// <summary>
        /// Despite "If" in the name, no condition is tested and the call always throws code 10006.
        /// The caller must check the synchronisation mode before calling.
        /// </summary>
        public static dynamic ThrowIfSyncSSOByDbIsActive(string dataBaseName)
        {
            return Throw(10006, "База данных " + dataBaseName + " находится в режиме синхронизации с ОСА.");
        }

        /// <summary>
        /// Code 10007 also throws without any check. It differs from 10006 in saying that the
        /// server, not the database, is in synchronisation mode.
        /// </summary>
        public static dynamic ThrowIfSyncSSOByConfigFileIsActive(string dataBaseName)
        {
            return Throw(10007, "Сервер приложений находится в режиме синхронизации с ОСА. База данных " + dataBaseName + ".");
        }

        /// <summary>
        /// Codes 10008 to 10011 throw at once with no check. Each refuses a change to a user, role,
        /// unit or post that is synchronised with the directory of accounts.
        /// </summary>
        public static dynamic ThrowIfUserIsSyncSSO()
        {
            return Throw(10008, "Изменение запрещено, пользователь синхронизирован с ОСА.");
        }

        public static dynamic ThrowIfRoleIsSyncSSO()
        {
            return Throw(10009, "Изменение запрещено, роль синхронизирована с ОСА.");
        }

        public static dynamic ThrowIfUnitIsSyncSSO()
        {
            return Throw(10010, "Изменение запрещено, подразделение синхронизировано с ОСА.");
        }

        public static dynamic ThrowIfPostIsSyncSSO()
        {
            return Throw(10011, "Изменение запрещено, должность синхронизирована с ОСА.");
        }

        /// <summary>
        /// Code 10012: the synchronisation setting is missing in the named database.
        /// </summary>
        public static dynamic ThrowSyncSSOInDbNotFound(string dataBaseName)
        {
            return Throw(10012, "Не удалось найти свойство \"Синхронизировать с ОСА\" в базе данных " + dataBaseName + ".");
        }

        public static dynamic ThrowUserNotFound()
        {
            return Throw(10013, "Пользователь не найден.");
        }

        /// <summary>
        /// Code 10014. Its text speaks of a role, while ThrowGroupNotFound(location, ...) above
        /// uses 533 for directory groups.
        /// </summary>
        public static dynamic ThrowGroupNotFound()
        {
            return Throw(10014, "Роль не найдена.");
        }
        #endregion

        #region комплексные ошибки

        /// <summary>
        /// Code 400728: an absolute entry path must not be empty.
        /// </summary>
        public static dynamic ThrowInvalidAbsEntryPath()
        {
            return Throw(400728, "Путь абсолютного вхождения не может быть пустым.");
        }

        public static dynamic ThrowNotAbsEntries()
        {
            return Throw(400757, "Не передано ни одного абсолютного вхождения структуры источника.");
        }

        /// <summary>
        /// Code 70011. errors is added right after the final period with no separator, so the
        /// caller supplies any leading space or line break.
        /// </summary>
        public static dynamic ThrowBpNotStarted(string errors)
        {
            return Throw(70011, "Бизнес-процесс не может быть запущен, так как в его схеме обнаружены ошибки." + errors);
        }

        public static dynamic ThrowRoleNotFound()
        {
            return Throw(70101, "Должность не найдена.");
        }

        public static dynamic ThrowDepNotFound()
        {
            return Throw(70102, "Организационная единица не найдена.");
        }

        public static dynamic ThrowBPNotFound(int IdBProc)
        {
            return Throw(70103, $"Бизнес-процесс с идентификатором {IdBProc} не найден.");
        }

        /// <summary>
        /// Code 70104: a business process cannot be saved once it is unlocked. 70105 below adds the
        /// name of the user who holds the lock.
        /// </summary>
        public static dynamic ThrowProcessNoLocked()
        {
            return Throw(70104, "Невозможно сохранить бизнес-процесс, поскольку он разблокирован (возвращен с режима редактирования).");
        }

        public static dynamic ThrowProcessLockedUser(string userName)
        {
            return Throw(70105, "Невозможно сохранить бизнес-процесс, поскольку он заблокирован(был взят на редактирование) пользователем " + userName + ".");
        }

        public static dynamic ThrowStageNotFound(int idStage)
        {
            return Throw(70106, $"Задание WorkFlow с идентификатором {idStage} не найдено.");
        }

        public static dynamic ThrowCannotExecAutoOperation()
        {
            return Throw(70107, "Невозможно выполнить автооперацию на стороне сервера приложений.");
        }

        public static dynamic ThrowRouteItemNotFound(int idItem)
        {
            return Throw(70108, $"Элемент маршрута с идентификатором {idItem} не найден.");
        }

        public static dynamic ThrowTBPGroupNotFound(int idGroup)
        {
            return Throw(70109, $"Группа типовых бизнес-процессов с идентификатором {idGroup} не найдена.");
        }

        #endregion

        /// <summary>
        /// Code 70110. The 1000-character limit is only stated; no length is checked here.
        /// </summary>
        public static dynamic ThrowCommentLengthIsTooLarge()
        {
            return Throw(70110, "Текст комментария не может превышать 1000 символов.");
        }

        public static dynamic ThrowVersionManagerSettings()
        {
            return Throw(70111, "Ошибка десериализации настроек.");
        }

        /// <summary>
        /// Code 70112 for one object named by its triple. The parameterless overload uses the same
        /// code for part of a set of objects.
        /// </summary>
        public static dynamic ThrowLowAccessLevel(string type, string product, string version)
        {
            return Throw(70112, $"Уровень доступа к объекту [{type}-{product}-{version}] ниже требуемого.");
        }

        public static dynamic ThrowLowAccessLevel()
        {
            return Throw(70112, "Уровень доступа у части объектов ниже требуемого.");
        }

        public static dynamic ThrowWrongVersions()
        {
            return Throw(70113, "Объекты должны быть версиями одного объекта.");
        }

        /// <summary>
        /// Code 70114. The four values are listed in one message built from two interpolated
        /// strings; the second begins with a space.
        /// </summary>
        public static dynamic ThrowParentRuleDuplicae(string mutableType, string linkType, string parentType, string parentState)
        {
            return Throw(70114,
                $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}]," +
                $" родительский тип [{parentType}], состояние родительского объекта [{parentState}]");
        }

        /// <summary>
        /// Code 70115 mirrors 70114 for child type and child state.
        /// </summary>
        public static dynamic ThrowChildRuleDuplicae(string mutableType, string linkType, string childType, string childState)
        {
            return Throw(70115,
                $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}]," +
                $" дочерний тип [{childType}], состояние дочернего объекта [{childState}]");
        }

        /// <summary>
        /// Code 70116: the setting that picks the control object is duplicated for the given type
        /// and state.
        /// </summary>
        public static dynamic ThrowTokenRuleDuplicate(string tokenType, string tokenState)
        {
            return Throw(70116,
                $"Обнаружено дублирование настройки определения контрольного объекта: тип [{tokenType}], состояние [{tokenState}]");
        }

        public static dynamic ThrowListOfValuesNotAllowedAsAttributeValue(string attrTypeName)
        {
            return Throw(70117, "Невозможно задать список значений для атрибутов с типом значения \"" + attrTypeName + "\"");
        }

        /// <summary>
        /// Marked Obsolete; each call site gets a compiler warning, and it still throws 70118.
        /// </summary>
        [System.Obsolete]
        public static dynamic ThrowInvalidAbsLinkPath()
        {
            return Throw(70118, $"Путь абсолютной связи не может быть пустым");
        }

        public static dynamic ThrowFindSettingsVersionManager()
        {
            return Throw(70119, "Не найдены настройки управления изменениями для текущей базы данных");
        }

        public static dynamic ThrowAttributeNotFound(string attributeName)
        {
            return Throw(70120, "Атрибут [" + attributeName + "] не найден");
        }

        public static dynamic ThrowAttributeCanNotBeUsedInEffectivity(string attributeName)
        {
            return Throw(70121, "Атрибут [" + attributeName + "] имеет тип значения, который не может быть использован в применяемости");
        }

        /// <summary>
        /// Code 70122 is the range counterpart of 70117's list-of-values refusal for the same kind
        /// of attribute type.
        /// </summary>
        public static dynamic ThrowRangeOfValuesNotAllowedAsAttributeValue(string attrTypeName)
        {
            return Throw(70122, "Невозможно задать диапазон значений для атрибутов с типом значения \"" + attrTypeName + "\"");
        }

        public static dynamic ThrowNotFoundSettingsComparisonStructures()
        {
            return Throw(70123, "Не найдены настройки сравнения электронных структур для текущей базы данных.");
        }

        public static dynamic ThrowNotFoundRuleComparisonStructures()
        {
            return Throw(70125, $"В настройках не найдено правило для сравнения электронных структур.");
        }

        /// <summary>
        /// Code 70127 puts typeName in double quotes. Code 70124 and 70126 are not produced here.
        /// </summary>
        public static dynamic ThrowRootTypeNotExist(string typeName)
        {
            return Throw(70127, $"Тип \"{typeName}\" не найден в указанном правиле сравнения среди корневых типов.");
        }
        /// <summary>
        /// Codes 80001 to 80005 cover administrator rights, alias format, the JSON format of
        /// binding rules, and required configurator items. Note that 80004 is also used by the two
        /// XML helpers below.
        /// </summary>
        public static dynamic ThrowCurrentUserIsNotAdmin()
        {
            return Throw(80001, $"Текущий пользователь не является Администратором ЛОЦМАН:PLM.");
        }

        /// <summary>
        /// Code 80002. The alias rule (Latin letters, digits and underscore, starting with a letter
        /// or underscore) is stated only in the text.
        /// </summary>
        public static dynamic ThrowWrongAliasFormat()
        {
            return Throw(80002, "Алиас должен состоять из английских букв, цифр и знака подчеркивания. Должен начинаться с буквы или знака подчеркивания.");
        }

        public static dynamic ThrowWrongBingingRuleJsonFormat(string kind, string errorMessage)
        {
            return Throw(80003, $"Правило связывания сущности [{kind}] имеет неверный формат [{errorMessage}].");
        }

        public static dynamic ThrowDocumentsLinkTypeDoesntExist()
        {
            return Throw(80004, $"Тип связи [Документы] отсутствует в конфигураторе. Необходимо добавить тип связи с алиасом documents");
        }

        public static dynamic ThrowMarkerDoesntExist()
        {
            return Throw(80005, $"Маркер для вида представления отсутствут в конфигураторе. Необходимо добавить маркер с алиасом PolynomViewpoint");
        }

        /// <summary>
        /// Code 90001. exception.Message goes in parentheses, so exception must not be null; a null
        /// would fail while the message is being built, not with PdmException.
        /// </summary>
        internal static dynamic ThrowCannotGetPolynomPropertiesMetadata(System.Exception exception)
        {
            return Throw(90001, "Не удалось запросить метаданные публичных свойств справочника (" + exception.Message + ")");
        }

        internal static dynamic ThrowPolynomPropertiesMetadataSerializationError(System.Exception exception)
        {
            return Throw(90002, $"Ошибка сериализации метаданных публичных свойств справочника (" + exception.Message + ")");
        }

        /// <summary>
        /// Code 90003 wraps a failure to send documents to the external directory. Like its
        /// neighbours, it reads only the outer exception's Message.
        /// </summary>
        internal static dynamic ThrowSendDocumentsError(System.Exception exception)
        {
            return Throw(90003, "При отправке документов ЛОЦМАН:PLM в ПОЛИНОМ:MDM произошла ошибка (" + exception.Message + ")");
        }

        /// <summary>
        /// Code 80004, shared with ThrowDocumentsLinkTypeDoesntExist and CantParseBoObjectFromXml.
        /// Unlike the other exception helpers, this one also shows one level of inner exception.
        /// </summary>
        public static dynamic ThrowWrongBoObjectXmlFormat(System.Exception exception)
        {
            // With an inner exception, the messages are joined as "outer (inner)". For example,
            // "Bad XML" with inner "Unexpected end" gives [Bad XML (Unexpected end)]; deeper inner
            // exceptions are not read.
            string exceptionMessage = exception.InnerException != null
                ? $"{exception.Message} ({exception.InnerException.Message})"
                : exception.Message;

            return Throw(80004, $"Набор xml-данных для создания интегрированного с ПОЛИНОМ:MDM типа имеет неверный формат [{exceptionMessage}].");
        }

        /// <summary>
        /// Code 80004 with fixed text for the case where no XML data could be obtained at all.
        /// </summary>
        public static dynamic CantParseBoObjectFromXml()
        {
            return Throw(80004, "Не удалось получить набор xml-данных для создания интегрированного с ПОЛИНОМ:MDM типа.");
        }

        #region Файловые архивы

        /// <summary>
        /// Codes 100001 to 100103 report file-archive failures. Each names the archive and ends
        /// with the given exception's Message in parentheses, so a non-null exception is required.
        /// </summary>
        internal static dynamic ThrowCantCreateFileStorage(string storageName, string address, System.Exception exception)
        {
            return Throw(100001, $"Не удалось создать файловый архив [{storageName}] в сервисе [{address}] ({exception.Message})");
        }

        internal static dynamic ThrowCantGetFileFromStorage(string storageName, System.Exception exception)
        {
            return Throw(100010, $"Не удалось получить файл из файлового архива [{storageName}] ({exception.Message})");
        }

        internal static dynamic ThrowCantSaveFileToStorage(string storageName, System.Exception exception)
        {
            return Throw(100011, $"Не удалось сохранить файл в файловом архиве [{storageName}] ({exception.Message})");
        }

        /// <summary>
        /// Code 100011, like the overload above, but it adds the file path before the archive name,
        /// without brackets.
        /// </summary>
        internal static dynamic ThrowCantSaveFileToStorage(FilePath path, string storageName, System.Exception exception)
        {
            return Throw(100011, $"Не удалось сохранить файл {path} в файловом архиве [{storageName}] ({exception.Message})");
        }

        /// <summary>
        /// Code 100012. The Guid objectId is printed in its default hyphenated form, without
        /// brackets.
        /// </summary>
        internal static dynamic ThrowCantDeleteObjectFromStorage(System.Guid objectId, string storageName, System.Exception exception)
        {
            return Throw(100012, $"Не удалось удалить объект {objectId} из файлового архива [{storageName}] ({exception.Message})");
        }
        
        /// <summary>
        /// Codes 100100 to 100103 cover the archive integrity test, removing unmatched files,
        /// creating a backup, and reading backup progress.
        /// </summary>
        internal static dynamic ThrowUnsuccessfulFileStorageTest(string storageName, System.Exception exception)
        {
            return Throw(100100, $"Не удалось проверить целостность файлового архива [{storageName}] ({exception.Message})");
        }

        internal static dynamic ThrowCantDeleteJunkFiles(string storageName, System.Exception exception)
        {
            return Throw(100101, $"Не удалось удалить несогласованные файлы в файловом архиве [{storageName}] ({exception.Message})");
        }

        internal static dynamic ThrowCantCreateStorageBackup(string storageName, System.Exception exception)
        {
            return Throw(100102, $"Не удалось создать резервную копию файлового архива [{storageName}] ({exception.Message})");
        }

        internal static dynamic ThrowCantGetStorageBackupStatus(string storageName, System.Exception exception)
        {
            return Throw(100103, $"Не удалось получить информацию о прогрессе создания резервной копии файлового архива [{storageName}] ({exception.Message})");
        }

        #endregion
    }
}

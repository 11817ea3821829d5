/*
 * Turns error conditions of the application server into a PdmException that carries a numeric code
 * and a Russian message. Each helper fixes its code, builds the text from its arguments by
 * concatenation or interpolation, and hands both to the private Throw, which always throws, so no
 * helper returns normally. The class holds no state, so the helpers can be called in any order.
 * Several helpers share one code and differ only in wording, so a caller that matches on the code
 * alone cannot tell them apart and must read the message.
 */
namespace Welletec.Plm.AppServer.Common;

using Polynom.Api;
using System;
using Contracts.Models;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using Welletec.Plm.Common.Protect;
using CSharpFunctionalExtensions;
using System.Linq.Expressions;

/// <summary>
/// Static holder of the throw helpers. Every member ends in a call to Throw. Because each one
/// returns object, a call can be used as an expression, for example as the operand of return, even
/// though no value ever comes back.
/// </summary>
static class Error
{
    /// <summary>
    /// The one exit point of the class. It builds a PdmException from the code and text it receives
    /// and throws it, so the object result is never produced. A caller writing "return
    /// Error.ThrowX();" satisfies the definite-return rule of the language while control actually
    /// leaves by the exception. Any change to how these errors are raised belongs here, because
    /// every helper goes through this method.
    /// </summary>
    static object Throw(int code, string message)
    {
        throw new PdmException(code, message);
    }

    /// <summary>Исключение для ошибки "Нет прав на выполнение операции в рамках текущего контекста назначения"</summary>
    public static object ThrowNoRight()
    {
        // Code 22 with fixed text and no arguments, so every call gives the same message.
        return Throw(22, "Нет прав для изменения объекта.");
    }

    public static object ThrowInvalidTandTRule(string type, string product)
    {
        // Code 24. The type goes into the first pair of brackets and the product into the second.
        // A null argument leaves empty brackets, because interpolation renders null as an empty
        // string.
        return Throw(24, $"Нарушение правил связывания типов [{type}]. Не добавлен объект [{product}].");
    }

    public static object ThrowInvalidDocRule(string doc, string link)
    {
        // Code 25. The doc and link values are interpolated in that order, so swapping the
        // arguments swaps their places in the text.
        return Throw(25, $"Документ [{doc}] не определяет связку [{link}].");
    }

    public static object ThrowInvalidType(string type)
    {
        // Code 26, built by concatenation. Its text puts one sentence in front of the phrase that
        // ThrowTypeNotFound raises under code 60 for the same type name.
        return Throw(26, "Невозможно создать объект. Тип [" + type + "] отсутствует в конфигурации.");
    }

    public static object ThrowIncorrectVersion()
    {
        // Code 28 with fixed text. No digit position or limit is passed in, so the message cannot
        // say which part of the version number is out of range.
        return Throw(28, "Невозможно изменить номер версии, позиция разряда в номере версии не должна превышать допустимые значения.");
    }

    public static object ThrowNewObjectInvalidVersion(string type, string product, string version)
    {
        // Code 29. Each of the three parts gets its own brackets: type "Part", product "A1" and
        // version "3" give [Part]-[A1]-[3].
        return Throw(29, $"Невозможно создать объект [{type}]-[{product}]-[{version}], недопустимый номер версии");
    }

    public static object ThrowObjNotExists()
    {
        // Code 41 without an identifier. The overload below shares the code and adds the id, so
        // the two can be told apart only by their text.
        return Throw(41, "Объект не существует.");
    }

    public static object ThrowObjNotExists(int id)
    {
        // Code 41 with the integer id interpolated in decimal form.
        return Throw(41, $"Объект c идентификатором {id} не существует.");
    }

    public static object ThrowProductNotSpecified()
    {
        // Code 42 with fixed text; the object concerned is not named.
        return Throw(42, "Не указан ключевой атрибут объекта");
    }

    public static object ThrowNotChangeLink()
    {
        // Code 43. It is raised for a change to a link instance and does not say which link.
        return Throw(43, "Запрещено изменение экземпляра связи.");
    }

    public static object ThrowNotUniqName()
    {
        // Code 51 with fixed text; the name that may not be unique is not included.
        return Throw(51, "Невозможно выполнить операцию, так как название объекта может быть не уникальным.");
    }

    public static object ThrowObjExistsInContext(string type, string product, string version)
    {
        // Code 52. The object is shown as [type-product-version] inside a single pair of brackets,
        // unlike ThrowNewObjectInvalidVersion, which brackets each part.
        return Throw(52, $"Объект [{type}-{product}-{version}] уже существует в контексте назначения.");
    }

    public static object ThrowObjInAnotherCheckOut(string type, string product, string version, string username)
    {
        // Code 53. It uses the same bracketed triple as code 52 and adds the username in its own
        // brackets after it.
        return Throw(53, $"Объект [{type}-{product}-{version}] создан в другом рабочем проекте пользователя [{username}] и не может быть использован до сохранения в базе данных.");
    }

    public static object ThrowObjectIsDeletedInThisCheckOut(string type, string product, string version)
    {
        // Code 54. It uses the same triple format as codes 52 and 53 and reports an object deleted
        // in the current workspace.
        return Throw(54, $"Объект [{type}-{product}-{version}] был удален в текущем рабочем проекте и не может быть использован.");
    }

    public static object ThrowCantCreateExistObject(string type, string product, string version)
    {
        // Code 55. It uses the same triple format and is raised when copying would create an
        // object that already exists in the database.
        return Throw(55, $"Объект [{type}-{product}-{version}] не может быть создан копированием, так как он существует в базе данных.");
    }

    public static object ThrowCantCopyBO()
    {
        // Code 56 with fixed text that does not identify the object.
        return Throw(56, "Невозможно создать копию бизнес-объекта.");
    }

    public static object ThrowTypeNoVersion()
    {
        // Code 59. The type name is not part of the text, so the caller has to supply that context
        // some other way.
        return Throw(59, "Тип объекта не поддерживает создание версий.");
    }

    public static object ThrowTypeNotFound(string type)
    {
        // Code 60. Compare ThrowInvalidType, code 26, which wraps the same phrase with a sentence
        // about creation.
        return Throw(60, "Тип [" + type + "] отсутствует в конфигурации.");
    }

    public static object ThrowFileNotRegistered(string file)
    {
        // Code 80 with the file name. The parameterless ThrowFileNotRegistered further down uses
        // code 315 for similar wording, so the two overloads do not share a code.
        return Throw(80, "Файл [" + file + "] не зарегистрирован в базе.");
    }

    public static object ThrowAcrhiveNotRegistered(int archiveId)
    {
        // Code 81 with an integer archive id. ThrowStorageNotRegistered shares both the code and
        // the wording but takes a Guid.
        return Throw(81, $"Файловый архив с идентификатором [{archiveId}] не зарегистрирован в базе.");
    }

    public static object ThrowStorageNotRegistered(Guid storageId)
    {
        // Code 81 again. The Guid is interpolated in its default format: 32 hex digits in
        // hyphen-separated groups of 8-4-4-4-12.
        return Throw(81, $"Файловый архив с идентификатором [{storageId}] не зарегистрирован в базе.");
    }

    public static object ThrowFileIsOnOldArchive(FilePath path)
    {
        // Code 82. The path is interpolated without brackets, so its text is whatever FilePath's
        // own string conversion produces.
        return Throw(82, $"Файл {path} расположен на неподдерживаемом файловом архиве. Для работы с файлом необходимо выполнить перенос в поддерживаемый архив.");
    }

    public static object ThrowFileReadError(string file)
    {
        // Code 87, with the file name concatenated inside brackets.
        return Throw(87, "Ошибка чтения файла [" + file + "].");
    }

    public static object ThrowCannotDelDir(string dir)
    {
        // Code 88. The text tells the user that the operation itself finished, and that only the
        // removal of the temporary folder failed.
        return Throw(88, "Операция завершена, но не удалось удалить временную папку [" + dir + "]. Удалите ее вручную или обратитесь к сетевому администратору.");
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET
    /// </summary>
    public static object ThrowCannotRenameFile(string file, string error)
    {
        // Code 89. The error text follows a period and a space: file "a.txt" and error "Access
        // denied." end the message with "[a.txt]. Access denied."
        return Throw(89, "Невозможно переименовать файл [" + file + "]. " + error);
    }

    public static object ThrowCannotMoveFile()
    {
        // Code 90 with fixed text saying that moves from old archives work only when the server
        // runs on Windows. It takes no file name.
        return Throw(90, "Перенос файлов из старых файловых архивов поддерживается только при работе сервера приложений в среде Windows");
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET
    /// </summary>
    public static object ThrowCannotMoveFile(string file, string error)
    {
        // Code 90 again, now with the file name. The .NET error text is appended the same way as
        // in ThrowCannotRenameFile.
        return Throw(90, "Ошибка переноса файла [" + file + "]. " + error);
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET
    /// </summary>
    public static object ThrowCannotMoveSecondaryView(string id, string error)
    {
        // Code 90 with the same wording as ThrowCannotMoveFile(file, error), but the bracketed
        // value is an identifier of a secondary view rather than a file name.
        return Throw(90, "Ошибка переноса файла [" + id + "]. " + error);
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET
    /// </summary>
    public static object ThrowCannotMoveSecondaryView(string error)
    {
        // Code 90, the fourth helper on this code. It names no file and only appends the error
        // after a fixed sentence.
        return Throw(90, "Ошибка переноса файла вторичного представления. " + error);
    }

    /// <summary>Исключение для ошибки "Неподходящий тип объекта" </summary>
    public static object ThrowObjNotDocument()
    {
        // Code 91 with fixed text; the object and its actual type are not named.
        return Throw(91, "Объект не является документом.");
    }

    public static object ThrowBadFileName()
    {
        // Code 92. The escaped literal lists the forbidden characters: backslash, slash, colon,
        // asterisk, question mark, double quote, angle brackets, pipe and square brackets.
        return Throw(92, "Имя файла не должно быть пустым или содержать следующие символы: \\/:*?\"<>|[].");
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET
    /// </summary>
    public static object ThrowBadFileName(string file, string error)
    {
        // Code 92, shared with the parameterless overload above. This one names a specific file
        // and appends the .NET error.
        return Throw(92, "Ошибка в имени файла [" + file + "]. " + error);
    }

    /// <summary>
    /// Only the parameterless overload is marked obsolete. The overload that takes an error string
    /// is not marked and keeps code 93.
    /// </summary>
    [Obsolete]
    public static object ThrowBadLocalName()
    {
        // Code 93 with fixed text about a reserved service folder of the version cache.
        return Throw(93, "Работа с файлами, размещенными в служебном каталоге LoodsmanVersionCache, запрещена.");
    }

    /// <summary>
    /// error - единообразная обертка над сообщением об ошибке из .NET или CommonLibrary.PathOperations
    /// </summary>
    public static object ThrowBadLocalName(string error)
    {
        // Code 93. The error text follows the fixed sentence after a single space.
        return Throw(93, "Ошибка в относительном пути до файла. " + error);
    }

    /// <summary>Ошибка из-за отсутствия файла в архиве.</summary>
    /// <param name="file">Неизвестный файл.</param>
    public static object ThrowFileNotExistsInArch(string file)
    {
        // Code 94, with the file name in brackets.
        return Throw(94, "Отсутствует файл [" + file + "] в архиве.");
    }

    public static object ThrowCanNotCopyFromArch(string file)
    {
        // Code 95. The text suggests the server account may lack access, but the helper receives
        // no cause, so the message cannot confirm one.
        return Throw(95, "Невозможно скопировать файл [" + file + "] из архива. Возможно, учетная запись сервера приложений не имеет доступа к файловому архиву или личной папке пользователя.");
    }

    /// <summary>Ошибка из-за существующей регистрации файла в базе данных. </summary>
    /// <param name="file">Зарегистрированный файл.</param>
    /// <param name="type">Тип объекна-документа.</param>
    /// <param name="product">Обозначение объекна-документа.</param>
    /// <param name="version">Версия объекна-документа.</param>
    public static object ThrowFileAlreadyRegistered(string file, string type, string product, string version)
    {
        // Code 96. The file name comes first, then the owning document as a bracketed
        // type-product-version triple.
        return Throw(96, $"Файл [{file}] уже зарегистрирован для документа [{type}-{product}-{version}].");
    }

    public static object ThrowExistsFileInDir(string file)
    {
        // Code 97, with the file name in brackets.
        return Throw(97, "На рабочем диске уже присутствует файл [" + file + "].");
    }

    public static object ThrowFileNotExists(string file)
    {
        // Code 98. Compare ThrowFileNotFound (code 840) and ThrowFileNotExistsInArch (code 94),
        // which report missing files under other codes.
        return Throw(98, "Невозможно найти файл [" + file + "].");
    }

    public static object ThrowBadDirectoryName()
    {
        // Code 99. The fixed text forbids network and absolute paths and the characters double
        // quote, angle brackets and pipe. No directory name is included.
        return Throw(99, "Имя директории не может представлять собой сетевой или абсолютный путь, а также не должно содержать следующие символы: \"<>|.");
    }

    public static object ThrowOnlyChangeMode()
    {
        // Codes 100 and 101 form a pair: 100 when an action needs edit mode, 101 when an action is
        // not allowed in edit mode.
        return Throw(100, "Это действие применимо только в режиме редактирования.");
    }

    public static object ThrowOnlyBaseMode()
    {
        // Code 101, the counterpart of code 100 above.
        return Throw(101, "Это действие неприменимо в режиме редактирования.");
    }

    public static object ThrowNoObjectsToSave()
    {
        // Code 102, with fixed text saying that no objects to save were given.
        return Throw(102, "Не заданы объекты, изменения в которых нужно сохранить");
    }

    public static object ThrowLCINotFound(string name)
    {
        // Code 201 with the file name. One message covers both a missing file and a file the
        // server cannot access.
        return Throw(201, "Не найден файл [" + name + "], содержащий информацию о существующих базах данных, либо к нему отсутствует доступ.");
    }

    /// <summary>
    /// Ошибка подключения к СУБД.
    /// </summary>
    /// <param name="server">Наименование сервера СУБД.</param>
    /// <param name="user">Аккаунт сервера приложений.</param>
    /// <param name="cause">Первопричина ошибки.</param>
    public static object ThrowErrorConnectToDBMS(string server, string user, string cause)
    {
        // The code is held in a local constant and used once, in the call below.
        const int CODE = 202;
        // A null or empty user is replaced by the account the process runs under, in domain\name
        // form. For example, null with domain CORP and user svc becomes CORP\svc. A non-empty user
        // passes through unchanged.
        user = string.IsNullOrEmpty(user) ? Environment.UserDomainName + "\\" + Environment.UserName : user;
        // The server, the resolved user and the cause are interpolated into the text. The cause
        // sits on its own line between two \n breaks.
        return Throw(CODE, $"Серверу приложений ЛОЦМАН:PLM не удалось установить соединение с сервером баз данных [{server}] от имени учетной записи [{user}]:\n{cause}\nОбратитесь к администратору ЛОЦМАН:PLM для настройки соединения сервера приложений с сервером баз данных.");
    }

    public static object ThrowCheckOutNotExists(int lockId)
    {
        // Code 203, with the integer workspace id in brackets.
        return Throw(203, $"Обращение к несуществующему рабочему проекту [{lockId}].");
    }

    public static object ThrowBaseNotExists(string db)
    {
        // Code 204. Compare ThrowBaseNotFound (code 214), whose text also covers missing access.
        return Throw(204, "База данных [" + db + "] не существует.");
    }

    public static object ThrowCannotChangeDb(string db)
    {
        // Code 205, for a single database name. The two-argument overload of the same name uses
        // code 207.
        return Throw(205, "Невозможно сменить подключение, нет активного подключения с базой данных [" + db + "].");
    }

    public static object ThrowDbIsNotConnected()
    {
        // Code 206. Compare ThrowConnectNotEstab, which has similar text under code 100300.
        return Throw(206, "Нет соединения с базой данных.");
    }

    public static object ThrowCannotChangeDb(string targetDb, string db)
    {
        // Code 207. The requested database goes first and the one still open second, in that
        // order.
        return Throw(207, $"Невозможно сменить базу данных на [{targetDb}]. Необходимо закрыть текущее соединение с [{db}].");
    }

    /// <summary>
    /// Исключение для ситуации, когда в методе не реализована поддержка запрошенного режима.
    /// Некоторые методы не поддерживают CHANGE/VIEW.
    /// </summary>
    public static object ThrowNotSupportedMode(int mode, [CallerMemberName] string method = null)
    {
        // When the method argument is omitted, the language fills in the name of the calling
        // member. A call ThrowNotSupportedMode(2) made inside GetTree yields a message naming
        // GetTree and mode 2. If the call is wrapped in another helper, that helper's name is
        // recorded instead. The mode is an int and prints as a number.
        return Throw(209, $"Метод {method} не поддерживает режим {mode}.");
    }

    public static object ThrowNotConnect(string server)
    {
        // Code 210, with the server name in brackets.
        return Throw(210, "Нет связи с [" + server + "].");
    }

    public static object ThrowNotCreateDirForCO(string dir)
    {
        // Code 212, with the directory in brackets.
        return Throw(212, "Невозможно создать каталог [" + dir + "] для хранения объекта! Проверьте доступ к личной папке пользователя.");
    }

    public static object ThrowNotConnectToObj()
    {
        // Code 213 with fixed text; the object is not named.
        return Throw(213, "Невозможно подключиться к объекту.");
    }

    public static object ThrowBaseNotFound(string db)
    {
        // Code 214. Unlike code 204, its text also mentions missing access.
        return Throw(214, "База данных [" + db + "] не существует или к ней отсутствует доступ.");
    }

    public static object ThrowIncorrectBaseVersion(string dbVersion, string spVersion)
    {
        // Code 215. Both versions are strings and appear as given, the database version first and
        // the server version second.
        return Throw(215, $"Версия базы данных [{dbVersion}] не совпадает с версией сервера приложений [{spVersion}], работа невозможна.");
    }

    public static object ThrowNotLCIName()
    {
        // Code 216 with fixed text.
        return Throw(216, "Не определено имя файла, содержащего информацию о существующих базах данных.");
    }

    public static object ThrowIncorrectInternalDbVersion(string dbInternal, string spVersion, string spInternal)
    {
        // Code 217. It takes three strings: the database's internal version, then the minimum
        // patch version, followed by its internal number in parentheses.
        return Throw(217, $"Версия базы данных ({dbInternal}) не совместима с версией сервера приложений, обновите базу данных патчем версии не ниже {spVersion} ({spInternal}).");
    }

    public static object ThrowConnectCheckOutFail(int lockId)
    {
        // Code 218, with the integer workspace id in brackets.
        return Throw(218, $"Не удалось подключиться к рабочему проекту [{lockId}].");
    }

    public static object ThrowReplacementNotExists(int id)
    {
        // Code 300, with the integer replacement id in brackets.
        return Throw(300, $"Замещение с идентификатором [{id}] не существует.");
    }

    public static object ThrowNotAccessForBase(string db)
    {
        // Code 100217, concatenated with the database name.
        return Throw(100217, "Нет доступа к базе данных [" + db + "].");
    }

    public static object ThrowConnectNotEstab()
    {
        // Code 100300 with fixed text.
        return Throw(100300, "Не установлено соединение с базой данных.");
    }

    public static object ThrowCheckDirNotExists(string dir)
    {
        // Codes 220 and 221 cover two personal user folders. Code 220 takes only the folder; code
        // 221 also appends a message.
        return Throw(220, "Личная папка пользователя для проектов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать.");
    }

    public static object ThrowFileDirNotExists(string dir, string message)
    {
        // The message follows a space after the last sentence, so an empty message leaves a
        // trailing space.
        return Throw(221, "Личная папка пользователя для хранения файлов [" + dir + "] отсутствует, либо к ней нет доступа и ее невозможно создать. " + message);
    }

    public static object ThrowFileDirNotSet()
    {
        // Code 222 with fixed text naming the missing database setting for the default file
        // folder.
        return Throw(222, "Отсутствует обязательный параметр \"Папка для хранения файлов по умолчанию\" в настройках базы данных ЛОЦМАН:PLM. Обратитесь к системному администратору.");
    }

    public static object ThrowCantExtractFile(string file)
    {
        // Code 309. It is raised when a file to unload has not been saved in the database.
        return Throw(309, "Невозможно выгрузить [" + file + "], файл не сохранен в базе.");
    }

    public static object ThrowFileEditedInOtherCheckOut(string file)
    {
        // Code 310. The file was already unloaded in another workspace of the same user.
        return Throw(310, "Файл [" + file + "] уже был выгружен в другом рабочем проекте текущего пользователя, одновременная работа с файлом из разных рабочих проектов невозможна.");
    }

    public static object ThrowFileInUse(string file)
    {
        // Code 311. Compare ThrowCannotAccessFile, code 319, which reports a file held open by
        // another application with different wording.
        return Throw(311, "Невозможно выгрузить [" + file + "] на рабочий диск: файл заблокирован другим приложением.");
    }

    public static object ThrowFileIsNewAndDeleted(string file)
    {
        // Code 312. The file is neither saved in the database nor present on the working disk.
        return Throw(312, "Невозможно выгрузить [" + file + "] на рабочий диск: файл не сохранен в базе и отсутствует на рабочем диске.");
    }

    public static object ThrowFileCopiedByReplacementAlreadyExists(string file, string userName)
    {
        // Code 313. It names both the file and the user in the text.
        return Throw(313, $"Невозможно скопировать файл [{file}] на рабочий диск пользователя [{userName}]: файл уже выгружен.");
    }

    public static object ThrowFileNotRegistered()
    {
        // Code 315 with no file name. The overload that takes a file name uses code 80.
        return Throw(315, "Файл не зарегистрирован.");
    }

    public static object ThrowFileIsUnloadInOtherDocument(string file)
    {
        // Codes 317 and 318 mirror each other. Code 317 blocks an unload and code 318 blocks a
        // registration, both because a file with the same name came from another document.
        return Throw(317, "Невозможно выгрузить файл [" + file + "], т.к. ранее был выгружен одноименный файл в рамках работы с другим документом.");
    }

    public static object ThrowCantRegisterUploadFile(string file)
    {
        // Code 318, the registration side of the pair above.
        return Throw(318, "Невозможно произвести регистрацию [" + file + "], т.к. одноименный файл был ранее выгружен на рабочий диск пользователя в рамках работы с другим документом.");
    }

    public static object ThrowCannotAccessFile(string file)
    {
        return Throw(319, "Файл [" + file + "] используется. Действие не может быть выполнено, так как файл открыт в другом приложении. Закройте файл и повторите операцию.");
    }

    public static object ThrowUploadNotFound(string uploadId)
    {
        // Code 320. The upload id is a string, concatenated inside brackets.
        return Throw(320, "Загрузка с идентификатором [" + uploadId + "] не найдена.");
    }

    public static object ThrowImportAlreadyStarted()
    {
        // Codes 350 to 353 cover the data transfer process: already running, not running, wrong
        // process id, and missing data file.
        return Throw(350, "Перенос данных уже запущен.");
    }

    public static object ThrowImportNotStarted()
    {
        // Code 351, raised when no data transfer is running.
        return Throw(351, "Перенос данных не производится.");
    }

    public static object ThrowImportIncorrectId()
    {
        // Code 352. The bad process id is not included in the text.
        return Throw(352, "Неверный идентификатор процесса.");
    }

    public static object ThrowImportFileDataNotExists()
    {
        // Code 353 with fixed text.
        return Throw(353, "Не найден файл с данными.");
    }

    public static object WrongLinkQuantity()
    {
        // Code 360. Unlike most neighbours, this name has no Throw prefix, yet it throws the same
        // way.
        return Throw(360, "Некорректное значение количества связи: минимальное значение не может быть больше максимального.");
    }

    public static object AttributeNotFound(string attributeName)
    {
        // Code 361. ThrowAttributeNotFound uses code 70120 with nearly the same text and no final
        // period, so two codes exist for this message.
        return Throw(361, "Атрибут [" + attributeName + "] не найден.");
    }

    /// <summary>
    /// An expression-bodied property, code 362. Its getter calls Throw, so merely reading the
    /// property throws. Nothing runs when the class loads, and the access is written without
    /// parentheses.
    /// </summary>
    public static object ThrowMacroIsAllowedOnlyForEffectivityAttribute => Throw(362, "Значение по умолчанию типа \"макрос\" может быть задано только для параметра правила, связанного с атрибутом применяемости.");

    /// <summary>
    /// Code 363, also a throwing property. The verbatim string doubles each quote mark to put a
    /// literal quote into the text.
    /// </summary>
    public static object ThrowMacroIsAllowedOnlyForDateTimeAttribute => Throw(363, @"Значение по умолчанию типа ""макрос"" может быть задано только для параметра правила, связанного с атрибутом применяемости типа ""Дата""");

    /// <summary>
    /// Code 364, in the same property form as the two above; reading it throws.
    /// </summary>
    public static object ThrowCannotEnableNoValueOptionOfRuleComponentParam => Throw(364, @"Невозможно включить опцию ""Значение не задано"" для параметра строки правила, связанного с состоянием");

    public static object ThrowRegInSys()
    {
        // Code 400 with fixed text.
        return Throw(400, "Регистрация в системе уже произведена.");
    }

    /// <summary>
    /// Для типа версии не назначен справочник
    /// </summary>
    /// <param name="type">Тип</param>
    public static object ThrowTypeHasNoBoServerException(string type)
    {
        // Code 501 is shared by four helpers about building the key attribute. All start with the
        // same sentence, so only the text after it tells them apart. Here the type name is
        // concatenated without brackets.
        return Throw(501, "Невозможно сформировать ключевой атрибут. Для типа " + type + " не назначен справочник бизнес-объектов.");
    }

    /// <summary>
    /// Ошибка взаимодействия со справочником В.О.
    /// </summary>
    /// <param name="description">Описание ошибки</param>
    public static object ThrowBoServerException(string description)
    {
        // Code 501. The description is appended after a space, and no closing punctuation is
        // added.
        return Throw(501, "Невозможно сформировать ключевой атрибут. Ошибка взаимодействия со справочником. " + description);
    }

    /// <summary>
    /// Ошибка взаимодействия со справочником В.О. превышен таймаут ожидания. 
    /// </summary>
    /// <param name="displayName">Отображаемое имя справочника</param>
    public static object ThrowBoServerTimeoutException(string displayName)
    {
        // Code 501. The display name is concatenated without brackets or quotes.
        return Throw(501, "Невозможно сформировать ключевой атрибут. Справочник бизнес-объектов " + displayName + " не предоставил ответ в течении установленного времени ожидания");
    }

    /// <summary>
    /// У связи отсутствуют классы.
    /// </summary>
    public static object ThrowTypeServerHasNoClassesException(string type, string displayName)
    {
        // Code 501 again. Here both the type and the display name are in brackets.
        return Throw(501, $"Невозможно сформировать ключевой атрибут. Связи типа [{type}] со справочником [{displayName}] не назначен ни один класс.");
    }

    /// <summary>
    /// Ошибка синхронизации состояний В.О. и версий при создании В.О.
    /// </summary>
    /// <param name="type">Тип объекта Лоцман</param>
    /// <param name="location">Местоположение бизнес-объекта</param>
    /// <param name="boState">Состояние бизнес-объекта</param>
    public static object ThrowBoCannotSyncState(string type, string location, string boState)
    {
        // Code 502. The directory's state value is appended last, so the value that could not be
        // matched appears in the text.
        return Throw(502, $"Синхронизация с данными справочника и создание объекта невозможны. Не удалось установить соответствие между состоянием типа {type} и атрибутами объекта справочника {location}. Значение справочника: {boState}.");
    }

    /// <summary>
    /// Ошибка взаимодействия со справочником В.О. при получении объекта
    /// </summary>
    /// <param name="description">Описание ошибки.</param>
    public static object ThrowBoObjectLookupError(string description)
    {
        // Code 503. It starts with the same leading sentence as the code 501 helpers, followed by
        // the description.
        return Throw(503, "Невозможно сформировать ключевой атрибут. Ошибка извлечения данных об объекте из справочника. " + description);
    }

    /// <summary>
    /// Не задано правило синхронизации обработчиком В.О.
    /// </summary>
    /// <param name="classId">Идентификатор класса</param>
    public static object ThrowBoClassLookupError(string classId)
    {
        // Code 504, with the class id in brackets.
        return Throw(504, "Невозможно сформировать ключевой атрибут. Отсутствует правило формирования ключевого атрибута для объектов класса [" + classId + "].");
    }

    /// <summary>
    /// Объект не существует в справочнике.
    /// </summary>
    public static object ThrowInvalidLocation()
    {
        // Code 505 with fixed text.
        return Throw(505, "Невозможно сформировать ключевой атрибут. Объект отсутствует в справочнике.");
    }

    /// <summary>В.о. не содержит дескриптора созданного объекта.</summary>
    public static object ThrowObjectHasNoLocation(string type, string product)
    {
        // Code 506. The object appears as a bracketed type-product pair, without a version.
        return Throw(506, $"Невозможно выполнить синхронизацию объекта [{type}-{product}], отсутствует ключ справочника бизнес-объектов.");
    }

    /// <summary>
    /// Ошибка соединения со справочником В.О.
    /// </summary>
    /// <param name="boServer">Справочник В.О.</param>
    /// <param name="user">Пользователь Лоцман</param>
    /// <param name="description">Описание ошибки</param>
    public static object ThrowBoServerCreationError(string boServer, string user, string description)
    {
        // Code 511. The interpolated text ends with the description followed by a period, so a
        // description that already ends in a period gives two periods.
        return Throw(511, $"Нет связи со справочником бизнес-объектов [{boServer}]. Ошибка авторизации пользователя {user}. {description}.");
    }

    public static object ThrowNotConnectMeasur()
    {
        // Code 512 with fixed text.
        return Throw(512, "Нет связи со справочником единиц измерений.");
    }

    public static object ThrowInvalidAttributeValue()
    {
        // Code 410128 with fixed text. It names neither the attribute nor the value.
        return Throw(410128, "Неверное значение для атрибута.");
    }

    public static object ThrowErrorSV(string doc)
    {
        // Code 521, with the document in brackets.
        return Throw(521, "Ошибка обработки вторичного представления документа: [" + doc + "].");
    }

    public static object ThrowFileEncryptionNotSupported(string file)
    {
        // Code 552, with the file name in brackets.
        return Throw(552, "Не удалось выгрузить файл [" + file + "]. Работы с зашифрованными файлами не поддерживается, расшифруйте файлы базы данных с помощью модуля управления базами данных ЛОЦМАН:PLM.");
    }

    public static object ThrowExistsFileOnOldFA()
    {
        // Code 555. Compare ThrowFileIsOnOldArchive, code 82, which names one file.
        return Throw(555, "У выгружаемых версий имеются файлы, размещённые на старом файловом архиве. Необходимо перенести файлы в новый файловый архив.");
    }

    public static object ThrowIntegrationModelIsEmpty()
    {
        // Codes 653 to 655 report problems in an incoming request model: an empty model, a missing
        // rule, and an untyped link.
        return Throw(653, "В запросе получена пустая модель.");
    }

    public static object ThrowDynamicStructureRuleNotFoundInModel()
    {
        // Code 654 with fixed text.
        return Throw(654, "В модели отсутствует информация о правиле для отбора объектов в динамическую структуру.");
    }

    public static object ThrowMaskLinkTypeIndefined(string parent)
    {
        // Code 655. The parent object is concatenated inside brackets.
        return Throw(655, "В запросе по маске присутствует связь с неопределённым типом от объекта [" + parent + "].");
    }

    public static object ThrowIncorrectToChannelMode()
    {
        // Code 741 with fixed text; the rejected channel number is not included.
        return Throw(741, "Недопустимый номер канала.");
    }

    public static object ThrowUserIdNotExists(int userId)
    {
        // Code 768 takes an integer id. ThrowUserNotFound(string) uses code 769 and the
        // parameterless ThrowUserNotFound uses code 10013.
        return Throw(768, $"Пользователь с идентификатором {userId} не существует.");
    }

    public static object ThrowUserNotFound(string user)
    {
        // Code 769. The user name is concatenated without brackets.
        return Throw(769, "Пользователь " + user + " не найден.");
    }

    public static object ThrowRoleNotFound(string role)
    {
        // Code 771. The parameterless overload uses code 70101.
        return Throw(771, "Должность " + role + " не найдена.");
    }

    public static object ThrowDepNotFound(string dep)
    {
        // Code 773. The parameterless overload uses code 70102.
        return Throw(773, "Организационная единица " + dep + " не найдена.");
    }

    public static object ThrowNotCreateDirFA(string path, string file)
    {
        // Code 820. The path and the file each go on their own line via \n.
        return Throw(820, $"Ошибка создания каталога размещения файла на файловом архиве.\nПуть: {path}\nФайл: {file}.");
    }

    public static object ThrowPrepareOtherFile()
    {
        // Codes 832 and 833 concern the temporary file prepared for transfer.
        return Throw(832, "Подготовлен другой временный файл.");
    }

    public static object ThrowTempFileNotPrepared()
    {
        // Code 833 with fixed text.
        return Throw(833, "Временный файл не подготовлен к передаче.");
    }

    public static object ThrowErrorPartCRC()
    {
        // Code 835, for a computed checksum that differs from the one supplied. Neither value
        // appears in the text.
        return Throw(835, "Ошибка при записи файла.\nВычисленная контрольная сумма файла не совпадает с переданной.");
    }

    public static object ThrowErrorFileSize()
    {
        // Code 836, the counterpart for a size mismatch. Again no sizes are included.
        return Throw(836, "Ошибка при записи файла.\nРеальный размер файла отличается от ожидаемого.");
    }

    public static object ThrowFileSizeLimit(string file)
    {
        // Code 837. The file name is concatenated without brackets.
        return Throw(837, "Размер файла " + file + " больше максимального для хранения в базе данных.");
    }

    public static object ThrowFilePathFail(string file)
    {
        // Code 839, with the file name in brackets.
        return Throw(839, "Не удалось определить папку для файла [" + file + "].");
    }

    public static object ThrowFileNotFound(string file)
    {
        // Code 840. The file name is interpolated inside brackets.
        return Throw(840, $"Файл [{file}] не найден.");
    }

    public static object ThrowFileNotExistsInPackage()
    {
        // Code 842 with fixed text.
        return Throw(842, "Файл в пакете не найден.");
    }

    public static object ThrowArgumentRangeException(string name, string range)
    {
        // Code 900. The range is free text placed last with no closing period: name "count" and
        // range "1..10" put count and 1..10 into the sentence as given.
        return Throw(900, "Значение параметра " + name + " должно находиться в диапазоне " + range);
    }

    public static object ThrowErrorLoadXml(string reason, int line, int code)
    {
        return Throw(999, $"Ошибка загрузки xml-документа. {reason} Строка {line}. Код ошибки={code}.");
    }

    public static object ThrowNotDirSV()
    {
        // Code 1029 with fixed text.
        return Throw(1029, "Не задана папка для хранения вторичного представления документов. Вторичное представление не добавлено.");
    }

    public static object ThrowFilesNotFound()
    {
        // Code 1030. The missing files are not listed.
        return Throw(1030, "Один или несколько файлов не найдены.");
    }

    public static object ThrowErrorCheckSimpleSign()
    {
        // Codes 1400 and 1401 split signature check failures into simple and strong signatures.
        return Throw(1400, "Ошибка проверки подписи: простая подпись не установлена либо повреждена.");
    }

    public static object ThrowErrorCheckStrongSign()
    {
        // Code 1401, the strong-signature counterpart of code 1400.
        return Throw(1401, "Ошибка проверки подписи: усиленная подпись не установлена либо повреждена.");
    }

    public static object ThrowFileAlreadySignWithSignRole()
    {
        // Codes 1402 and 1403 report that a file or an object is already signed with the given
        // role. The role itself is not in the text.
        return Throw(1402, "Файл уже заверен подписью с указанным характером работы.");
    }

    public static object ThrowObjectAlreadySignWithSignRole()
    {
        // Code 1403, the object counterpart of code 1402.
        return Throw(1403, "Объект уже заверен подписью с указанным характером работы.");
    }

    public static object ThrowStrongSignIsNotValid(string msg)
    {
        // Code 1404. The msg text is appended after a space.
        return Throw(1404, "Ошибка подписания усиленной подписью: переданная подпись повреждена или недействительна. " + msg);
    }

    public static object ThrowErrorCheckArgumentFindCount()
    {
        // Codes 1405, 1407 and 1408 report bad search ranges for file count, file size and date.
        // They are interleaved with the signature codes.
        return Throw(1405, "Некорректно задан диапазон по количеству файлов.");
    }

    public static object ThrowErrorStrongSign(string msg)
    {
        // Code 1406. The msg text follows the colon and a space.
        return Throw(1406, "Произошла ошибка при работе с цифровой подписью: " + msg);
    }

    public static object ThrowErrorCheckArgumentFindSize()
    {
        // Code 1407, for the file size range.
        return Throw(1407, "Некорректно задан диапазон по размеру файлов.");
    }

    public static object ThrowErrorCheckArgumentFindDate()
    {
        // Code 1408, for the date range.
        return Throw(1408, "Некорректно задан диапазон дат для поиска.");
    }

    public static object ThrowSignDoesNotContainSignRole(string signRole)
    {
        // Code 1409, with the sign role in brackets.
        return Throw(1409, "Характер работ [" + signRole + "], указанный при подписании, отсутствует у подписантов в теле подписи.");
    }

    public static object ThrowNoRightsOnObject()
    {
        // Code 1410. Compare ThrowNoRight, code 22, which has different wording.
        return Throw(1410, "Недостаточно прав на объект.");
    }

    public static object ThrowLM_InvalidRangeOpCode()
    {
        // Code 6000 with fixed text; the operation code is not included.
        return Throw(6000, "Значение кода операции попадает в недопустимый диапазон.");
    }

    public static object ThrowCopyFileError(string from, string to, string error)
    {
        // Code 7000. The source and target paths are bracketed, and the OS message is wrapped in
        // escaped double quotes on a second line.
        return Throw(7000, $"Ошибка при копировании файла [{from}] в [{to}].\nСообщение операционной системы: \"{error}\".");
    }

    public static object ThrowEventHandlerInterrupt(string handlerName, string error)
    {
        // Codes 7003 to 7005 cover an event handler that interrupted the action, failed, or timed
        // out. The handler name is concatenated without brackets.
        return Throw(7003, "Действие прервано обработчиком события " + handlerName + ". " + error);
    }

    public static object ThrowEventHandlerFailed(string handlerName, string error)
    {
        // Code 7004. The error follows the handler name and a space, with no punctuation after it.
        return Throw(7004, "Действие прервано обработчиком события " + handlerName + " в результате ошибки " + error);
    }

    public static object ThrowEventHandlerTimeout(string handlerName)
    {
        // Code 7005. Only the handler name is included.
        return Throw(7005, "Действие прервано обработчиком события " + handlerName + " по истечению времени ожидания.");
    }

    public static object ThrowRecursionDetected()
    {
        // Code 7010. This helper tracks no depth itself; it only raises the error.
        return Throw(7010, "Достигнуто ограничение на глубину вложенности объектов, возможна рекурсивная зависимость.");
    }

    /// <summary>
    /// Нет прав на выгрузку/загрузку конфигурации
    /// </summary>
    public static object ThrowNoRightLoadConfig()
    {
        // Code 7115 with fixed text.
        return Throw(7115, "Пользователь не обладает правами на выгрузку/загрузку конфигурации.");
    }

    public static object ThrowVersionNotFound(int idVersion)
    {
        // Code 7117. The version id is printed in the form id=N.
        return Throw(7117, $"Версия id={idVersion} не найдена.");
    }

    public static object ThrowInvalidArgument()
    {
        // Code 8000 is shared by three overloads: one with no argument name, one with a named
        // argument, and one with a named argument plus the expected type.
        return Throw(8000, "Один или более аргументов заданы неправильно.");
    }

    public static object ThrowInvalidArgument(string argName)
    {
        // Code 8000. The argument name is concatenated without brackets.
        return Throw(8000, "Аргумент " + argName + " задан неправильно.");
    }

    public static object ThrowInvalidArgumentType<T>(string argName)
    {
        // typeof(T).Name gives the short type name without its namespace, and for generic types it
        // includes the arity suffix: List<int> gives List`1.
        return Throw(8000, $"Аргумент [{argName}] задан неправильно. Ожидался тип {typeof(T).Name}.");
    }

    public static object ThrowMethodNotSupported([CallerMemberName] string method = null)
    {
        // Code 9000. As with ThrowNotSupportedMode, the method argument defaults to the name of
        // the calling member.
        return Throw(9000, "Метод " + method + " не поддерживается.");
    }

    public static object ThrowNotApplicableMode(string mode, [CallerMemberName] string method = null)
    {
        // Code 9005. Here the mode is a string, unlike the int mode of ThrowNotSupportedMode. The
        // method argument again defaults to the caller's name.
        return Throw(9005, $"Метод {method} в режиме {mode} неприменим в данном контексте.");
    }

    public static object ThrowUserAuthorizationFailed(string userId)
    {
        // Codes 10000 to 10003 describe login failures, each naming the user id in brackets. Code
        // 10000 is the one without a stated reason.
        return Throw(10000, "Не удалось выполнить вход для пользователя [" + userId + "].");
    }

    public static object ThrowIncorrectLoginOrPassword (string userId)
    {
        // Code 10001, for a wrong user name or password. Both cases share one message.
        return Throw(10001, "Не удалось выполнить вход для пользователя [" + userId + "]: неверное имя пользователя или пароль.");
    }

    public static object ThrowUserHasNoPassword (string userId)
    {
        // Code 10002, for a user with no password set in the database.
        return Throw(10002, "Не удалось выполнить вход для пользователя [" + userId + "]: в базе данных не установлен пароль для пользователя.");
    }

    public static object ThrowInvalidUserStatus (string userId)
    {
        // Code 10003, for a user whose status does not allow work.
        return Throw(10003, "Не удалось выполнить вход для пользователя [" + userId + "], так как пользователь имеет недопустимый для работы статус.");
    }

    public static object ThrowUserCreationFailedInvalidSqlUserFormat (string userId)
    {
        // Code 10005 is shared by five user creation failures, so only the wording tells which
        // rule was broken.
        return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя не должно содержать управляющих символов и символа '\\'.");
    }

    public static object ThrowUserCreationFailedInvalidNtUserFormat (string userId)
    {
        return Throw(10005, "Не удалось создать пользователя " + userId + ", имя пользователя должно быть указано в формате Windows NT <domain\\username>.");
    }

    public static object ThrowUserCreationFailedAccountNotFound (string userId)
    {
        // Code 10005, for a domain account that does not exist.
        return Throw(10005, "Не удалось создать пользователя " + userId + ", укажите имя существующего доменного пользователя.");
    }

    public static object ThrowUserCreationFailedDomainNotAvailable (string userId)
    {
        // Code 10005, for a computer that is not joined to a domain or cannot reach it.
        return Throw(10005, "Не удалось создать пользователя " + userId + ", локальный компьютер не присоединен к домену, или домен не доступен.");
    }

    public static object ThrowUserCreationFailed (string userId, string message)
    {
        // The general form of code 10005. The message follows a comma and a space after the user
        // id.
        return Throw(10005, "Не удалось создать пользователя " + userId + ", " + message);
    }

    public static object ThrowIfSyncSSOByDbIsActive(string dataBaseName)
    {
        // Code 10006. The text says the database is in sync mode.
        return Throw(10006, "База данных " + dataBaseName + " находится в режиме синхронизации с ОСА.");
    }

    public static object ThrowIfSyncSSOByConfigFileIsActive(string dataBaseName)
    {
        // Code 10007. The text says the server is in sync mode, with the database name after it.
        return Throw(10007, "Сервер приложений находится в режиме синхронизации с ОСА. База данных " + dataBaseName + ".");
    }

    public static object ThrowIfUserIsSyncSSO()
    {
        // Codes 10008 to 10011 refuse edits to a synchronized user, role, unit or post. Despite
        // the If in their names, none of them checks anything; each throws unconditionally.
        return Throw(10008, "Изменение запрещенно, пользователь синхронизирован с ОСА.");
    }

    public static object ThrowIfRoleIsSyncSSO()
    {
        // Code 10009, for a synchronized role.
        return Throw(10009, "Изменение запрещенно, роль синхронизирована с ОСА.");
    }

    public static object ThrowIfUnitIsSyncSSO()
    {
        // Code 10010, for a synchronized unit.
        return Throw(10010, "Изменение запрещенно, подразделение синхронизирована с ОСА.");
    }

    public static object ThrowIfPostIsSyncSSO()
    {
        // Code 10011, for a synchronized post.
        return Throw(10011, "Изменение запрещенно, должность синхронизирована с ОСА.");
    }

    public static object ThrowSyncSSOInDbNotFound(string dataBaseName)
    {
        // Code 10012. The database name is concatenated after the quoted property name.
        return Throw(10012, "Не удалось найти свойтво \"Синхронизировать с ОСА\" в базе данных " + dataBaseName + ".");
    }

    public static object ThrowUserNotFound()
    {
        // Code 10013. See ThrowUserNotFound(string), code 769, and ThrowUserIdNotExists, code 768.
        return Throw(10013, "Пользователь не найден.");
    }

    public static object ThrowGroupNotFound()
    {
        // Code 10014 with fixed text.
        return Throw(10014, "Роль не найдена.");
    }

    public static object ThrowBpNotStarted(string errors)
    {
        // Code 70011. The errors text is appended right after the final period with no space in
        // between.
        return Throw(70011, "Бизнес-процесс не может быть запущен, так как в его схеме обнаружены ошибки." + errors);
    }

    public static object ThrowRoleNotFound()
    {
        // Codes 70101 and 70102 are the parameterless role and unit lookups. They differ from
        // codes 771 and 773 of their string overloads.
        return Throw(70101, "Должность не найдена.");
    }

    public static object ThrowDepNotFound()
    {
        // Code 70102, the unit counterpart of code 70101.
        return Throw(70102, "Организационная единица не найдена.");
    }

    public static object ThrowBPNotFound(int IdBProc)
    {
        // Code 70103, with the integer id interpolated.
        return Throw(70103, $"Бизнес-процесс с идентификатором {IdBProc} не найден.");
    }

    /// <summary>
    /// Бизнес-процесс разблокирован (возвращен с режима редактирования)
    /// </summary>
    public static object ThrowProcessNoLocked()
    {
        // Code 70104 with fixed text.
        return Throw(70104, "Невозможно сохранить бизнес-процесс, поскольку он разблокирован (возвращен с режима редактирования).");
    }

    /// <summary>
    /// Бизнес-процесс заблокирован (был взят на редактирование) другим пользователем
    /// </summary>
    /// <param name="userName">Имя пользователя</param>
    public static object ThrowProcessLockedUser(string userName)
    {
        // Code 70105. The user name is concatenated after a space and followed by a period.
        return Throw(70105, "Невозможно сохранить бизнес-процесс, поскольку он заблокирован(был взят на редактирование) пользователем " + userName + ".");
    }

    public static object ThrowStageNotFound(int idStage)
    {
        // Code 70106, with the integer stage id interpolated.
        return Throw(70106, $"Задание WorkFlow с идентификатором {idStage} не найдено.");
    }

    public static object ThrowCannotExecAutoOperation()
    {
        // Code 70107 with fixed text.
        return Throw(70107, "Невозможно выполнить автооперацию на стороне сервера приложений."); 
    }

    public static object ThrowRouteItemNotFound(int idItem)
    {
        // Code 70108, with the integer route item id.
        return Throw(70108, $"Элемент маршрута с идентификатором {idItem} не найден.");
    }

    public static object ThrowTBPGroupNotFound(int idGroup)
    {
        // Code 70109, with the integer group id.
        return Throw(70109, $"Группа типовых бизнес-процессов с идентификатором {idGroup} не найдена.");
    }

    public static object ThrowCommentLengthIsTooLarge()
    {
        // Code 70110. The 1000-character limit exists only in the text; this helper checks
        // nothing.
        return Throw(70110, "Текст комментария не может превышать 1000 символов.");
    }

    public static object ThrowVersionManagerSettings() {
        // Code 70111 with fixed text. The input that failed to deserialize is not included.
        return Throw(70111, "Ошибка десериализации настроек.");
    }

    public static object ThrowLowAccessLevel(string type, string product, string version)
    {
        // Code 70112 has two overloads. This one names the object as a bracketed
        // type-product-version triple.
        return Throw(70112, $"Уровень доступа к объекту [{type}-{product}-{version}] ниже требуемого.");
    }

    public static object ThrowLowAccessLevel()
    {
        // Code 70112, the form for a group of objects, with no names.
        return Throw(70112, "Уровень доступа у части объектов ниже требуемого.");
    }

    public static object ThrowWrongVersions()
    {
        // Code 70113 with fixed text.
        return Throw(70113, "Объекты должны быть версиями одного объекта.");
    }

    public static object ThrowParentRuleDuplicae(string mutableType, string linkType, string parentType, string parentState)
    {
        // Code 70114. Four values are bracketed in this order: mutable type, link type, parent
        // type, parent state.
        return Throw(70114, $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}], родительский тип [{parentType}], состояние родительского объекта [{parentState}]");
    }

    public static object ThrowChildRuleDuplicae(string mutableType, string linkType, string childType, string childState)
    {
        // Code 70115, with the same layout using the child type and child state.
        return Throw(70115, $"В настройках имеется более одного правила для: тип изменяемого объекта [{mutableType}], тип связи [{linkType}], дочерний тип [{childType}], состояние дочернего объекта [{childState}]");
    }

    public static object ThrowTokenRuleDuplicate(string tokenType ,string tokenState)
    {
        // Code 70116. The two arguments appear in order, type first and then state.
        return Throw(70116, $"Обнаружено дублирование настройки определения контрольного объекта: тип [{tokenType}], состояние [{tokenState}]");
    }

    public static object ThrowListOfValuesNotAllowedAsAttributeValue(string attrTypeName)
    {
        // Code 70117. The attribute type name is wrapped in escaped double quotes.
        return Throw(70117, "Невозможно задать список значений для атрибутов с типом значения \"" + attrTypeName + "\"");
    }

    public static object ThrowInvalidAbsLinkPath()
    {
        // Code 70118 with fixed text.
        return Throw(70118, "Путь абсолютной связи не может быть пустым");
    }

    public static object ThrowFindSettingsVersionManager()
    {
        // Code 70119 with fixed text.
        return Throw(70119, "Не найдены настройки управления изменениями для текущей базы данных");
    }

    public static object ThrowAttributeNotFound(string attributeName)
    {
        // Code 70120. Compare AttributeNotFound, code 361, which has nearly identical wording.
        return Throw(70120, "Атрибут [" + attributeName + "] не найден");
    }

    public static object ThrowAttributeCanNotBeUsedInEffectivity(string attributeName)
    {
        // Code 70121, with the attribute name in brackets.
        return Throw(70121, "Атрибут [" + attributeName + "] имеет тип значения, который не может быть использован в применяемости");
    }

    public static object ThrowRangeOfValuesNotAllowedAsAttributeValue(string attrTypeName)
    {
        // Code 70122, the range counterpart of code 70117, with the same quoting.
        return Throw(70122, "Невозможно задать диапазон значений для атрибутов с типом значения \"" + attrTypeName + "\"");
    }

    public static object ThrowNotFoundSettingsComparisonStructures()
    {
        // Code 70123 with fixed text.
        return Throw(70123, "Не найдены настройки сравнения электронных структур для текущей базы данных.");
    }

    public static object ThrowNotFoundRuleComparisonStructures()
    {
        // Code 70125 with fixed text.
        return Throw(70125, "В настройках не найдено правило для сравнения электронных структур.");
    }

    public static object ThrowRootTypeNotExist(string typeName)
    {
        // Code 70127. The type name is wrapped in escaped double quotes.
        return Throw(70127, "Тип \"" + typeName + "\" не найден в указанном правиле сравнения среди корневых типов.");
    }

    public static object ThrowCurrentUserIsNotAdmin()
    {
        // Code 80001 with fixed text.
        return Throw(80001, "Текущий пользователь не является Администратором ЛОЦМАН:PLM.");
    }

    public static object ThrowWrongAliasFormat()
    {
        // Code 80002. The alias rule is stated only in the text; no pattern is checked here.
        return Throw(80002, "Алиас должен состоять из английских букв, цифр и знака подчеркивания. Должен начинаться с буквы или знака подчеркивания.");
    }

    /// <summary>
    /// Извещает, что не удалось создать файловый архив.
    /// </summary>
    /// <param name="storageName">Название создаваемого файлового архива.</param>
    /// <param name="address">Адрес создаваемого файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantCreateFileStorage(string storageName, string address, Exception exception)
    {
        // Code 100001. exception.Message is read without a null check, so a null exception raises
        // NullReferenceException instead of PdmException. Only the Message is passed on, not the
        // exception object.
        return Throw(100001, $"Не удалось создать файловый архив [{storageName}] в сервисе [{address}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось прочитать файл из файлового архива.
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantGetFileFromStorage(string storageName, Exception exception)
    {
        // Code 100010. The storage name is bracketed and the inner message is put in parentheses.
        return Throw(100010, $"Не удалось получить файл из файлового архива [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось сохранить файл в файловом архиве.
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantSaveFileToStorage(string storageName, Exception exception)
    {
        // Code 100011, shared with the FilePath overload below.
        return Throw(100011, $"Не удалось сохранить файл в файловом архиве [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось сохранить файл в файловом архиве.
    /// </summary>
    /// <param name="path">Путь к файлу.</param>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantSaveFileToStorage(FilePath path, string storageName, Exception exception)
    {
        // Code 100011. The path is placed right after the word for file, through FilePath's string
        // conversion.
        return Throw(100011, $"Не удалось сохранить файл {path} в файловом архиве [{storageName}] ({exception.Message})");
    }
   
    /// <summary>
    /// Извещает, что не удалось удалить объект из файлового архива.
    /// </summary>
    /// <param name="objectId">Идентификатор объекта (файловой папки).</param>
    /// <param name="storageName">Название файлового архива, в котором не удалось удалить объект.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantDeleteObjectFromStorage(Guid objectId, string storageName, Exception exception)
    {
        // Code 100012. The object id Guid appears in its default hyphenated form.
        return Throw(100012, $"Не удалось удалить объект {objectId} из файлового архива [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось проверить целостность файлового архива.
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowUnsuccessfulFileStorageTest(string storageName, Exception exception)
    {
        // Codes 100100 to 100103 cover the integrity test, junk cleanup, backup creation and
        // backup progress. Each passes only the inner exception's Message to Throw, not the
        // exception object.
        return Throw(100100, $"Не удалось проверить целостность файлового архива [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось удалить "мусорные" файлы (несогласованные файлы, лишние резервные копии).
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantDeleteJunkFiles(string storageName, Exception exception)
    {
        // Code 100101. It uses the same parenthesized inner message pattern.
        return Throw(100101, $"Не удалось удалить несогласованные файлы в файловом архиве [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось создать резервную копию файлового архива.
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantCreateStorageBackup(string storageName, Exception exception)
    {
        // Code 100102, for backup creation.
        return Throw(100102, $"Не удалось создать резервную копию файлового архива [{storageName}] ({exception.Message})");
    }

    /// <summary>
    /// Извещает, что не удалось получить информацию о прогрессе создания резервной копии файлового архива.
    /// </summary>
    /// <param name="storageName">Название файлового архива.</param>
    /// <returns>Исключение.</returns>
    internal static object ThrowCantGetStorageBackupStatus(string storageName, Exception exception)
    {
        // Code 100103, for reading backup progress.
        return Throw(100103, $"Не удалось получить информацию о прогрессе создания резервной копии файлового архива [{storageName}] ({exception.Message})");
    }
}

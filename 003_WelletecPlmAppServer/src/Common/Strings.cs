/*
 * Holds the Russian texts reported during import. ImportErrors holds one message for each kind of
 * failure, from version, link, attribute, file and project creation through to XML parsing.
 * ImportMessages holds the status texts for a process that has started, stopped after a serious
 * error, or completed.
 */
namespace Welletec.Plm.AppServer.Common
{
    internal static class Strings
    {
        public static class ImportErrors
        {
            public const string NewVersion = "Ошибка создания новой версии объекта.";
            public const string NewLink = "Ошибка создания новой связи между объектами";
            public const string VersionNotFound = "Объект связи не идентифицирован.";
            /// <summary>
            /// A composite format with three placeholders, so callers must supply the attribute
            /// name, its value and the object, in that order; the other entries have no
            /// placeholders and are used as they are.
            /// </summary>
            public const string NewAttr = "Ошибка добавления атрибута [{0}] со значением [{1}] к объекту [{2}]";
            public const string NewFileCrcError = "Не совпадает контрольная сумма файла.";
            public const string NewFile = "Ошибка добавления нового файла к объекту.";
            public const string AddFileContent = "Ошибка добавления содержимого файла в базу данных.";
            public const string NewLinkAttr = "Ошибка добавления атрибута связи";
            public const string NewProject = "Ошибка создания проекта.";
            public const string NewFileOnArch = "Ошибка добавления содержимого файла в файловый архив.";
            public const string GrantsRights = "Ошибка назначения директивных привилегий на объект.";
            public const string AltView = "Ошибка создания вторичного представления документа.";
            public const string AltViewMarkingPattern = "Ошибка создания шаблона маркировки для вторичного представления документа.";
            public const string Annotations = "Ошибка создания аннотаций документа.";
            public const string ChangeGroup = "Ошибка при создании группы замены.";
            public const string XmlParser = "Ошибка импорта данных во время разбора XML";
        }

        public static class ImportMessages
        {
            public const string Started = "Процесс запущен ...";
            public const string Stopped = "Процесс остановлен вследствие серьезной ошибки.";
            public const string Completed = "Процесс успешно завершен.";
        }
    }
}

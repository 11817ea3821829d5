using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Типы строк
    /// </summary>
    public enum StringType
    {
        /// <summary>
        /// Гиперссылка
        /// </summary>
        HyperLink,

        /// <summary>
        /// Текст
        /// </summary>
        Text,

        /// <summary>
        /// Заметка
        /// </summary>
        Memo,

        /// <summary>
        /// Основной более выделенный текст
        /// </summary>
        MainestText,

        /// <summary>
        /// Основной выделенный текст
        /// </summary>
        MainText,

        /// <summary>
        /// Основная более выделенная гиперссылка
        /// </summary>
        MainestHyperLink,

        /// <summary>
        /// Таблица
        /// </summary>
        Table
    }
}

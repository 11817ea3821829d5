using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Имена основных блоков сообщения
    /// </summary>
    public enum BlockTags
    {
        /// <summary>
        /// Блок сообщения пользователя
        /// </summary>
        UserMsg,

        /// <summary>
        /// Блок задания
        /// </summary>
        Task,

        /// <summary>
        /// Блок бизнес-процесса
        /// </summary>
        BP,

        /// <summary>
        /// Блок присоединенного объекта
        /// </summary>
        LinkedObj,

        /// <summary>
        /// Блок подробностей
        /// </summary>
        Details,

        /// <summary>
        /// Блок информации
        /// </summary>
        Info
    }
}

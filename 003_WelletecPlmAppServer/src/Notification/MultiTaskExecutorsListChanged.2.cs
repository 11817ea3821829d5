using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Тип изменения состава исполнителей многозадачки
    /// </summary>
    public enum MultiTaskExecutorsListChanged
    {
        /// <summary>
        /// Изменений не произошло
        /// </summary>
        None,

        /// <summary>
        /// Добавление исполнителя в состав
        /// </summary>
        Add,

        /// <summary>
        /// Удаление исполнителя из состава
        /// </summary>
        Remove,

        /// <summary>
        /// Редактирование исполнителя из состава
        /// </summary>
        Edit
    }
}

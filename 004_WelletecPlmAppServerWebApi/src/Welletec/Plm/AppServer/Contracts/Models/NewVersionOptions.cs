using System.Runtime.Serialization;

namespace Welletec.Plm.AppServer.Contracts.Models
{
    /// <summary>
    /// Опции для создания новой версии
    /// </summary>
    [DataContract]
    [System.Flags]
    public enum NewVersionOptions
    {
        /// <summary>
        /// Опции по умолчанию
        /// </summary>
        [EnumMember]
        Default = 0,
        /// <summary>
        /// Унаследовать права доступа к группам и пользователям
        /// </summary>
        [EnumMember]
        InheritAccessRights = 0x1,
        /// <summary>
        /// Игнорировать метаданные альтернативного представления
        /// </summary>
        [EnumMember]
        IgnoreAlternativeView = 0x2,
        /// <summary>
        /// Игнорировать дочерние связи
        /// </summary>
        [EnumMember]
        IgnoreChildrenLinks = 0x4,
        /// <summary>
        /// Игнорировать перевод головного объекта в состояние проект
        /// </summary>
        [EnumMember]
        IgnoreProjectRootStatus = 0x8,
        /// <summary>
        /// Игнорировать метаданные объекта и его файлов
        /// </summary>
        [EnumMember]
        IgnoreMetadataSettings = 0x10
    }
}

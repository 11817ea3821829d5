using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Flag columns are ints, not bools.
    /// </summary>
    public class GetAllLinkedObjectsOutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// ИД типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// ИД состояния
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// Изделие
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Версия
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// ИД блокировки
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// ИД метки
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Имя метки
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Помечен как использовать в связанных объектах
        /// </summary>
        [Column("_USED")]
        public int Used { get; set; }

        /// <summary>
        /// Содержит родительский объект, недоступный пользователю
        /// </summary>
        [Column("_PARENT_ACCESS_DENIED")]
        public int ParentAccessDenied { get; set; }

        /// <summary>
        /// Содержит родительский объект, недоступный для изменения
        /// </summary>
        [Column("_PARENT_LOCK_DENIED")]
        public int ParentLockDenied { get; set; }
    }
}

using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One row per existing object already using the name.
    /// </summary>
    public class CheckUniqueNameOutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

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
        /// Состояние
        /// </summary>
        [Column("_STATE")]
        public string State { get; set; }

        /// <summary>
        /// Дата создания
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        /// <summary>
        /// ИД блокировки
        /// </summary>
        [Column("_LOCKID")]
        public int LockId { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [Column("_USERNAME")]
        public string UserName { get; set; }

        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// ИД блокировки
        /// </summary>
        [Column("_DELLOCKID")]
        public int DelLockId { get; set; }
    }
}

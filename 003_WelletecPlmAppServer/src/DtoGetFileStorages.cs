using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Объект для отображения результата выполнения DBAdm_GetFileStorages
    /// </summary>
    internal class DtoGetFileStorages
    {
        /// <summary>
        /// Идентификатор строки
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Уникальный глобальный идентификатор строки
        /// </summary>
        [Column]
        public Guid _GUID { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Максимальный размер (0 - нет ограничений)
        /// </summary>
        [Column]
        public int _MAX_SIZE { get; set; }

        /// <summary>
        /// Свободное место
        /// </summary>
        [Column]
        public long _FREE_SPACE { get; set; }
    }
}

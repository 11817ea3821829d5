using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// One object of an opened user set, filled from the prefixed result columns. HasLink and Label
    /// are ints, not flags. The V4 form adds only the object location.
    /// </summary>
    public class OpenUserSet2OutputDto
    {
        /// <summary>
        /// Version id of the object. The other Id fields point to its type, its state and the lock
        /// the set was created with.
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
        /// <summary>
        /// Тип объекта
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// Состояние объекта
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// Обозначение
        /// </summary>
        [Column("_PRODUCT")]
        public string? Product { get; set; }

        /// <summary>
        /// Версия
        /// </summary>
        [Column("_VERSION")]
        public string? Version { get; set; }

        /// <summary>
        /// Ревизия
        /// </summary>
        [Column("_REVISION")]
        public int Revision { get; set; }

        /// <summary>
        /// Уровень доступа
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// Цветная метка. <para/>
        /// Если больше 0 - значит ссылается на _STATE_LABELS
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Имя цветной метки
        /// </summary>
        [Column("_LABEL_NAME")]
        public string? LabelName { get; set; }

        /// <summary>
        /// Есть ли у объекта связи или нет
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        /// <summary>
        /// ID блокировки, с которым был создан набор
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }
    }
}

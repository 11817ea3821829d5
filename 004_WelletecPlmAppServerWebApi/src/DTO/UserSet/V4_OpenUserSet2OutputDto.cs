using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.UserSet
{
    /// <summary>
    /// Same columns as OpenUserSet2OutputDto plus _OBJECT_LOCATION. Neither type derives from the
    /// other, so when a shared column changes, both must be edited together.
    /// </summary>
    public class V4_OpenUserSet2OutputDto
    {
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
        /// Цветная метка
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

        /// <summary>
        /// Расположение объекта
        /// </summary>
        [Column("_OBJECT_LOCATION")]
        public string? Location { get; set; }
    }
}

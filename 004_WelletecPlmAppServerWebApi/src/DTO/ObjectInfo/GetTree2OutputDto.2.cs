using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// One row of the second tree query. Each property is filled from the result column named in
    /// its Column attribute, so renaming a property is safe but changing a column name breaks the
    /// mapping. Ids are numeric here, unlike GetTreeOutputDto, which carries display names.
    /// IdMeasure and IdUnit are strings because they can hold several ids separated by ';', for
    /// example "3;7".
    /// </summary>
    public class GetTree2OutputDto
    {
        /// <summary>
        /// id версии файла
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

        /// <summary>
        /// id связи между версиями
        /// </summary>
        [Column("_ID_LINK")]
        public int IdLink { get; set; }

        /// <summary>
        /// Код типа
        /// </summary>
        [Column("_ID_TYPE")]
        public int IdType { get; set; }

        /// <summary>
        /// Обозначение
        /// </summary>
        [Column("_PRODUCT")]
        public string Product { get; set; }

        /// <summary>
        /// Версия
        /// </summary>
        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// id статуса
        /// </summary>
        [Column("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// код типа связи
        /// </summary>
        [Column("_ID_LINKTYPE")]
        public int IdLinkType { get; set; }

        /// <summary>
        /// признак(1-есть|0 нет) потомков версии
        /// </summary>
        [Column("_HAS_LINK")]
        public int HasLink { get; set; }

        /// <summary>
        /// id_lock пользователя, если объект захвачен
        /// </summary>
        [Column("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// _ACCESSLEVEL
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        /// <summary>
        /// id метки - REAL|INDEPENDENT|VIRTUAL
        /// </summary>
        [Column("_LABEL")]
        public int Label { get; set; }

        /// <summary>
        /// Name of the label whose id is in Label. It has no summary, unlike the other columns.
        /// </summary>
        [Column("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Кол-во минимум
        /// </summary>
        [Column("_MIN_QUANTITY")]
        public Double? MinQuantity { get; set; }

        /// <summary>
        /// Кол-во максимум
        /// </summary>
        [Column("_MAX_QUANTITY")]
        public Double? MaxQuantity { get; set; }

        /// <summary>
        /// id единицы измерения (если их несколько - разделитель ';'
        /// </summary>
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        /// <summary>
        /// id единицы измерения (если их несколько - разделитель ';'
        /// </summary>
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        [Column("_UNIT")]
        public string Unit { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        [Column("_MEASURE")]
        public string Measure { get; set; }

        /// <summary>
        /// guid вхождения
        /// </summary>
        [Column("_GUID")]
        public string Guid { get; set; }
    }
}

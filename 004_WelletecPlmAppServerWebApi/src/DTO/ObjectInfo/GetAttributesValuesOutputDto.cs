using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Base row shape; the subclasses add the one column that ties each row to a version or a link.
    /// </summary>
    public class GetAttributesValuesOutputDto
    {
        /// <summary>
        /// ИД атрибута
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }
        /// <summary>
        /// Имя атрибута
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Значение
        /// </summary>
        [Column("_VALUE")]
        public string Value { get; set; }

        /// <summary>
        /// ИД единицы измерения
        /// </summary>
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }

        /// <summary>
        /// Единица измерения
        /// </summary>
        [Column("_UNIT")]
        public string Unit { get; set; }

        /// <summary>
        /// ИД длины
        /// </summary>
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        /// <summary>
        /// Длина
        /// </summary>
        [Column("_MEASURE")]
        public string Measure { get; set; }

        /// <summary>
        /// Значение в базовых еденицах измерения
        /// </summary>
        [Column("_BASE_VALUE")]
        public string BaseValue { get; set; }
    }

    /// <summary>
    /// Row keyed by version.
    /// </summary>
    public class GetAttributesValuesMode1OutputDto : GetAttributesValuesOutputDto
    {
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }
    }

    /// <summary>
    /// Row keyed by link.
    /// </summary>
    public class GetAttributesValuesMode2OutputDto : GetAttributesValuesOutputDto
    {
        [Column("_ID_LINK")]
        public int IdLink { get; set; }
    }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    /// <summary>
    /// Unit, measure and IdUnit values come back as strings, even the ids.
    /// </summary>
    public class GetAttributesValues2OutputDto
    {
        /// <summary>
        /// ИД версии
        /// </summary>
        [Column("_ID_VERSION")]
        public int IdVersion { get; set; }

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
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    /// <summary>
    /// Mode 2 row pairing one attribute id with one measure guid, name and default flag. The V5
    /// shape adds the OKEI classifier fields.
    /// </summary>
    public class V4_GetInfoAboutAttributeMode2OutputDto
    {
        /// <summary>
        /// Идентификатор атрибута
        /// </summary>
        [Column("_ID")]
        public int AttributeId { get; set; }
        /// <summary>
        /// Guid единицы измерения
        /// </summary>
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        /// <summary>
        /// Наименование единицы измерения
        /// </summary>
        [Column("_NAME")]
        public string MeasureName { get; set; }
        /// <summary>
        /// Является ли единица измерения основной или нет
        /// </summary>
        [Column("_DEFAULT")]
        public bool IsDefaultMeasure { get; set; }
    }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData
{
    /// <summary>
    /// Same four fields as V4_GetInfoAboutAttributeMode2OutputDto, plus the OKEI unit code, name,
    /// designation and basic flag also found in GetMeasureListForLinkOutputDto_V5.
    /// DefaultUnitIsBasic is nullable, so it can hold null where IsDefaultMeasure cannot.
    /// </summary>
    public class GetInfoAboutAttributeMode2OutputDto_V5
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
        /// <summary>
        /// Код по классификатору ОКЕИ
        /// </summary>
        [Column("_DEFAULT_UNIT_CODE")]
        public string DefaultUnitCode { get; set; }
        /// <summary>
        /// Наименование по классификатору ОКЕИ
        /// </summary>
        [Column("_DEFAULT_UNIT_NAME")]
        public string DefaultUnitName { get; set; }
        /// <summary>
        /// Обозначение по классификатору ОКЕИ
        /// </summary>
        [Column("_DEFAULT_UNIT_DESIGNATION")]
        public string DefaultUnitDesignation { get; set; }
        /// <summary>
        /// Признак базовой единицы измерения в классификаторе ОКЕИ
        /// </summary>
        [ColumnNullable("_DEFAULT_UNIT_IS_BASIC")]
        public bool? DefaultUnitIsBasic { get; set; }
    }
}

/*
 * Row of the version 5 override query for an attribute of a link between types, identified by ids
 * rather than by type name, with the same override, measurement and default unit fields as the
 * type attribute row.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    /// <summary>
    /// Переопределение типа измерения для атрибута связи типов, версия 5.0: с единицей измерения по умолчанию.
    /// </summary>
    public sealed class GetOverrideTypeAndLinkAttrMeasurementOutputDto_V5
    {
        [Column("_TYPEANDTYPEID")]
        public int TypeTypeLinkId { get; set; }

        [Column("_ATTRID")]
        public int AttributeId { get; set; }

        [Column("_ATTRNAME")]
        public string AttributeName { get; set; }

        [Column("_TYPESANDLINKATTRID")]
        public int TypeTypeAttributeLinkId { get; set; }

        [Column("_ISOVERRIDE")]
        public bool IsOverride { get; set; }

        [Column("_IDMEASURE")]
        public int MeasureId { get; set; }

        /// <summary>
        /// The measurement code is kept as the string read from _CODEMEASURE; nothing here parses
        /// it.
        /// </summary>
        [Column("_CODEMEASURE")]
        public string MeasureGuid { get; set; }

        [Column("_NAMEMEASURE")]
        public string MeasureName { get; set; }

        [Column("_DEFAULTMEASURE")]
        public bool MeasureIsDefault { get; set; }

        /// <summary>
        /// Null when the measurement has no default unit.
        /// </summary>
        [ColumnNullable("_DEFAULT_UNIT_CODE")]
        public string? DefaultUnitCode { get; set; }

        [ColumnNullable("_DEFAULT_UNIT_NAME")]
        public string? DefaultUnitName { get; set; }
    }
}

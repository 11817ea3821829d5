/*
 * One result row that pairs an attribute and its type with a measure and that measure's default
 * unit. Each property is bound to the result column named in its attribute. It maps the same first
 * five columns as V4_GetInfoAboutAttributeMode3OutputDto and adds four default-unit columns.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public class GetInfoAboutAttributeMode3OutputDto_V5
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        [Column("_TYPE_ID")]
        public int TypeId { get; set; }
        
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        
        [Column("_NAME")]
        public string? MeasureName { get; set; }
        
        /// <summary>
        /// This uses ColumnNullable rather than Column, and the property is typed bool?, so it can
        /// hold null as a third state besides true and false.
        /// </summary>
        [ColumnNullable("_DEFAULT")]
        public bool? IsDefaultMeasure { get; set; }
        
        [Column("_DEFAULT_UNIT_CODE")]
        public string? DefaultUnitCode { get; set; }
        
        [Column("_DEFAULT_UNIT_NAME")]
        public string? DefaultUnitName { get; set; }
        
        [Column("_DEFAULT_UNIT_DESIGNATION")]
        public string? DefaultUnitDesignation { get; set; }
        
        /// <summary>
        /// Like IsDefaultMeasure, this uses ColumnNullable with bool?, so null stays distinct from
        /// false.
        /// </summary>
        [ColumnNullable("_DEFAULT_UNIT_IS_BASIC")]
        public bool? DefaultUnitIsBasic { get; set; }
}

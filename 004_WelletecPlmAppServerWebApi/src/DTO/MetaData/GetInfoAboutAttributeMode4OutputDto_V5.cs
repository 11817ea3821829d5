/*
 * One result row linking an attribute to a type-to-type link, with the parent and child type
 * names, a measure and the measure's default unit. It matches the attribute Mode3 row class in
 * this document, but it adds link columns and drops the type id.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData;

public sealed class GetInfoAboutAttributeMode4OutputDto_V5
{
        [Column("_ID")]
        public int AttributeId { get; set; }
        
        /// <summary>
        /// This is filled from the _LINK_ID column; the property name differs from the column name.
        /// </summary>
        [Column("_LINK_ID")]
        public int TypeTypeLinkId { get; set; } 
        
        [Column("_PARENT_TYPE_NAME")]
        public string ParentTypeName { get; set; }
        
        [Column("_CHILD_TYPE_NAME")]
        public string ChildTypeName { get; set; }
        
        /// <summary>
        /// This string is declared nullable, while the parent and child type names are not.
        /// </summary>
        [Column("_LINK_NAME")]
        public string? LinkTypeName { get; set; }
        
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        
        [Column("_NAME")]
        public string? MeasureName { get; set; }
        
        /// <summary>
        /// This uses ColumnNullable and bool?, so the row can carry null here instead of being
        /// forced to true or false.
        /// </summary>
        [ColumnNullable("_DEFAULT")]
        public bool? IsDefaultMeasure { get; set; }
        [Column("_DEFAULT_UNIT_CODE")]
        public string? DefaultUnitCode { get; set; }
        
        [Column("_DEFAULT_UNIT_NAME")]
        public string? DefaultUnitName { get; set; }
        
        [Column("_DEFAULT_UNIT_DESIGNATION")]
        public string? DefaultUnitDesignation { get; set; }
        
        [ColumnNullable("_DEFAULT_UNIT_IS_BASIC")]
        public bool? DefaultUnitIsBasic { get; set; }
}

/*
 * Describes one link attribute row: its id, name, value and attribute type; a measure and a unit,
 * each as an id string plus a name; an access level, a system marker and a base value; an
 * attribute access level, a location and two binding-rule ids.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class V4_GetLinkAttributes2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_VALUE")]
        public string Value { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes Type { get; set; }
        /// <summary>
        /// _ID_MEASURE and _ID_UNIT are read as strings and exposed as MeasureGuid and UnitGuid.
        /// </summary>
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }
        [Column("_MEASURE")]
        public string Measure { get; set; }
        [Column("_ID_UNIT")]
        public string UnitGuid { get; set; }
        [Column("_UNIT")]
        public string Unit { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_SYSTEM")]
        public Int32 System { get; set; }
        [Column("_BASE_VALUE")]
        public string BaseValue { get; set; }
        [Column("_ATTR_LEVEL")]
        public AttributeAccessLevels AttributeAccessLevel { get; set; }
        [Column("_OBJECT_LOCATION")]
        public string Location { get; set; }
        /// <summary>
        /// Both binding-rule ids use ColumnNullable with int?, and they are the only nullable
        /// columns in this row.
        /// </summary>
        [ColumnNullable("_DEPENDENT_LINK_ATTR_BR_ID")]
        public int? DependentLinkAttributeBindingRuleId { get; set; }
        [ColumnNullable("_INDEPENDENT_LINK_ATTR_BR_ID")]
        public int? IndependentLinkAttributeBindingRuleId { get; set; }
    }
}

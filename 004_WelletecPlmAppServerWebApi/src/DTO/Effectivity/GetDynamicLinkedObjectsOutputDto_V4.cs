/*
 * Carries one result row about a link and the object it reaches: link ids and direction, the
 * object's type, state, versions, lock and access level, its creation and modification dates, a
 * quantity range with its measure and unit, and a location. Each property is tied by a Column
 * attribute to an underscore-prefixed column name, and property names do not always match their
 * column names, as with _DATEOFCREATE and DateOfCreated.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using Welletec.Plm.Common.Mapping;
    using System;

    public class GetDynamicLinkedObjectsOutputDto_V4
    {
        [Column("_LINK_ID")]
        public int LinkId { get; set; }

        [Column("_MAIN_ID")]
        public int MainId { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_TYPE_NAME")]
        public string TypeName { get; set; }

        /// <summary>
        /// Held as an int rather than a bool, like the other flag-like columns in this row.
        /// </summary>
        [Column("_IS_DOCUMENT")]
        public int IsDocument { get; set; }

        /// <summary>
        /// A single string, not a list; both VersionIds and Versions come through as text.
        /// </summary>
        [Column("_ID_VERSIONS")]
        public string VersionIds { get; set; }

        [Column("_ID_STATE")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; }

        [Column("_VERSIONS")]
        public string Versions { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreated { get; set; }

        [Column("_MODIFIED")]
        public DateTime DateOfModified { get; set; }

        [Column("_OWNER_ID")]
        public int OwnerId { get; set; }

        [Column("_LINK_TYPE_ID")]
        public int LinkTypeId { get; set; }

        [Column("_LINKED_VERSION_ID")]
        public int LinkedVersionId { get; set; }

        [Column("_ID_LOCK")]
        public int LockId { get; set; }

        /// <summary>
        /// Typed as the AccessLevels enum, whereas other rows in this folder keep _ACCESSLEVEL as a
        /// plain int.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        /// <summary>
        /// The only property here marked ColumnNullable; MinQuantity and MaxQuantity are nullable
        /// too but carry a plain Column attribute.
        /// </summary>
        [ColumnNullable("_LINK_ORDER")]
        public int? LinkOrder { get; set; }

        [Column("_LINK_DIRECTION")]
        public LinkTypeDirections LinkDirection { get; set; }

        [Column("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [Column("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }

        [Column("_ID_UNIT")]
        public string UnitGuid { get; set; }

        [Column("_UNIT")]
        public string Unit { get; set; }

        [Column("_MEASURE")]
        public string Measure { get; set; }

        [Column("_RULE_STRING_ID")]
        public int RuleStringId { get; set; }

        [Column("_FIXED_BY")]
        public int FixedBy { get; set; }

        [Column("_PASSED_VERSIONS")]
        public int PassedVersions { get; set; }

        [Column("_OBJECT_LOCATION")]
        public string Location { get; set; }
    }
}

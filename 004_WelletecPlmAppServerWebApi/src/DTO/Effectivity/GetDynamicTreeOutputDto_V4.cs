/*
 * Describes one row of the dynamic tree result for version 4.0 and later, with the same columns as
 * GetDynamicTreeOutputDto but enum-typed access level and link direction and renamed properties
 * such as StateId, LockId, DateOfCreated, MeasureGuid and UnitGuid.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using Welletec.Plm.Common.Mapping;
    using System;

    /// <summary>
    /// Строка динамического дерева (prGetDynamicTree), версии 4.0+
    /// </summary>
    public class GetDynamicTreeOutputDto_V4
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

        [Column("_IS_DOCUMENT")]
        public bool IsDocument { get; set; }

        [Column("_VERSION_ID")]
        public int VersionId { get; set; }

        /// <summary>
        /// StateId reads the _ID_STATE column; the property name reverses the column's word order.
        /// </summary>
        [Column("_ID_STATE")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreated { get; set; }

        [Column("_MODIFIED")]
        public DateTime DateOfModified { get; set; }

        /// <summary>
        /// Owner and lock ids use ColumnNullable with int?, so a null column stays distinct from 0.
        /// </summary>
        [ColumnNullable("_OWNER_ID")]
        public int? OwnerId { get; set; }

        [Column("_LINK_TYPE_ID")]
        public int LinkTypeId { get; set; }

        [Column("_FIXED_VERSION_ID")]
        public int FixedVersionId { get; set; }

        [Column("_LINKED_VERSION_ID")]
        public int LinkedVersionId { get; set; }

        [ColumnNullable("_ID_LOCK")]
        public int? LockId { get; set; }

        /// <summary>
        /// The _ACCESSLEVEL value is typed as the AccessLevels enum here rather than int.
        /// </summary>
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [Column("_LINK_DIRECTION")]
        public LinkTypeDirections LinkDirection { get; set; }

        /// <summary>
        /// Min and max quantity are nullable doubles, so a row without bounds keeps null instead of
        /// 0.
        /// </summary>
        [ColumnNullable("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnNullable("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        /// <summary>
        /// Despite the Guid suffix, MeasureGuid and UnitGuid are plain strings read from
        /// _ID_MEASURE and _ID_UNIT.
        /// </summary>
        [Column("_ID_MEASURE")]
        public string MeasureGuid { get; set; }

        [Column("_ID_UNIT")]
        public string UnitGuid { get; set; }

        [Column("_UNIT")]
        public string Unit { get; set; }

        [Column("_MEASURE")]
        public string Measure { get; set; }

        [Column("_GUID")]
        public string Guid { get; set; }
    }
}

/*
 * Describes one row of the full dynamic tree result; each property's Column attribute names the
 * result column it is paired with, such as _LINK_ID for LinkId.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.AppServer.WebApi.Enums;
    using Welletec.Plm.Common.Mapping;
    using System;

    /// <summary>
    /// Строка полного динамического дерева (prGetDynamicTreeThrough), версии 4.0+
    /// </summary>
    public class GetDynamicFullTreeOutputDto_V4
    {
        [Column("_LINK_ID")]
        public int LinkId { get; set; }

        /// <summary>
        /// Unlike the GetDynamicTreeOutputDto_V4 row, this one carries _PARENT_ID and _CHILD_ID and
        /// has no owner, lock, access level or quantity columns.
        /// </summary>
        [Column("_PARENT_ID")]
        public int ParentId { get; set; }

        [Column("_CHILD_ID")]
        public int ChildId { get; set; }

        [Column("_MAIN_ID")]
        public int MainId { get; set; }

        [Column("_PRODUCT")]
        public string Product { get; set; }

        [Column("_TYPE_ID")]
        public int TypeId { get; set; }

        [Column("_TYPE_NAME")]
        public string TypeName { get; set; }

        [Column("_STATE_ID")]
        public int StateId { get; set; }

        [Column("_STATE_NAME")]
        public string StateName { get; set; }

        [Column("_VERSION")]
        public string Version { get; set; }

        /// <summary>
        /// Property and column names differ here: _DATEOFCREATE feeds DateOfCreated and _MODIFIED
        /// feeds DateOfModified.
        /// </summary>
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreated { get; set; }

        [Column("_MODIFIED")]
        public DateTime DateOfModified { get; set; }

        [Column("_LINK_TYPE_ID")]
        public int LinkTypeId { get; set; }

        [Column("_FIXED_VERSION_ID")]
        public int FixedVersionId { get; set; }

        [Column("_LINKED_VERSION_ID")]
        public int LinkedVersionId { get; set; }

        /// <summary>
        /// The direction is exposed as a LinkTypeDirections enum member, not as the raw int used in
        /// GetDynamicTreeOutputDto.
        /// </summary>
        [Column("_LINK_DIRECTION")]
        public LinkTypeDirections LinkDirection { get; set; }
    }
}

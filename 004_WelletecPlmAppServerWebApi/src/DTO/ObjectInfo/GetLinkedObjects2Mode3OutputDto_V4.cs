/*
 * Reads the same columns as GetLinkedObjects2Mode3OutputDto into renamed properties and maps
 * access level to the AccessLevels enum. Unlike the Mode1 pair, it adds no link order column.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjects2Mode3OutputDto_V4
    {
        [ColumnAttribute("_ID_VERSION")]
        public int VersionId { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int TypeId { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int StateId { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        /// <summary>
        /// The string _ID_MEASURE column is exposed as MeasureGuid, the same name the Mode2
        /// counterpart uses.
        /// </summary>
        [ColumnAttribute("_ID_MEASURE")]
        public string MeasureGuid { get; set; }

        [ColumnAttribute("_USAGE")]
        public int Usage { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// _ID_LOCK becomes an int LockId, not the ObjectLockedVariants enum that other classes use
        /// for the _LOCKED column.
        /// </summary>
        [ColumnAttribute("_ID_LOCK")]
        public int LockId { get; set; }

        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
    }
}

/*
 * Holds one row that pairs a linked object with file data. The first group of properties covers
 * link, version, type, state, revision, quantities, lock, access level and label columns. The
 * second group adds a file id, file name and local name, creation and modification times, size,
 * checksum and an integer index. System is imported only for the two DateTime properties.
 */
using System;

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjectsAndFilesOutputDto
    {
        [ColumnAttribute("_ID_LINK")]
        public int LinkId { get; set; }

        [ColumnAttribute("_ID_VERSION")]
        public int VersionId { get; set; }

        [ColumnAttribute("_TYPE_ORDER")]
        public int TypeOrder { get; set; }

        [ColumnAttribute("_TYPE")]
        public string Type { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_STATE")]
        public string State { get; set; }

        [ColumnAttribute("_REVISION")]
        public int Revision { get; set; }

        /// <summary>
        /// The quantities here are plain double, not double?, so a bound can never be null in this
        /// class and a missing value can only appear as a number.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double MaxQuantity { get; set; }

        /// <summary>
        /// The _ID_UNIT column is bound to a property spelled UnityId; the attribute string, not
        /// the property name, decides the binding.
        /// </summary>
        [ColumnAttribute("_ID_UNIT")]
        public string UnityId { get; set; }

        /// <summary>
        /// Locked and AccessLevel are raw ints here rather than the enums used by the fast-result
        /// classes.
        /// </summary>
        [ColumnAttribute("_LOCKED")]
        public int Locked { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_DOCUMENT")]
        public int Document { get; set; }

        [ColumnAttribute("_ID_MEASURE")]
        public string MeasureId { get; set; }

        [ColumnAttribute("_ID_FILE")]
        public int FileId { get; set; }

        [ColumnAttribute("_NAME")]
        public string Name { get; set; }

        [ColumnAttribute("_LOCALNAME")]
        public string LocalName { get; set; }

        /// <summary>
        /// Both timestamps are non-nullable DateTime, so neither can be null in this class.
        /// </summary>
        [ColumnAttribute("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }

        [ColumnAttribute("_SIZE")]
        public int Size { get; set; }

        /// <summary>
        /// Size and Crc are both int, so each holds a 32-bit signed value.
        /// </summary>
        [ColumnAttribute("_CRC")]
        public int Crc { get; set; }

        [ColumnAttribute("_MODIFIED")]
        public DateTime Modified { get; set; }

        [ColumnAttribute("_INT_INDEX")]
        public int IntIndex { get; set; }
    }
}

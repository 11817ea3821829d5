/*
 * Holds one linked-object row with no link id or revision, but with assembly and usage columns.
 * Type, state and lock are numeric ids and access level is a plain int. Each property is filled
 * from the column named in its attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjects2Mode2OutputDto
    {
        [ColumnAttribute("_ID_VERSION")]
        public int IdVersion { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int IdType { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int IdState { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_ASSEMBLY")]
        public string Assembly { get; set; }

        /// <summary>
        /// Both quantity bounds are double?, so null can stand for a missing bound, whereas a plain
        /// double would hold 0.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        /// <summary>
        /// The measure id is kept as a string, not an int like the other ids in this row.
        /// </summary>
        [ColumnAttribute("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        [ColumnAttribute("_USAGE")]
        public int Usage { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_ID_LOCK")]
        public int IdLock { get; set; }

        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
    }
}

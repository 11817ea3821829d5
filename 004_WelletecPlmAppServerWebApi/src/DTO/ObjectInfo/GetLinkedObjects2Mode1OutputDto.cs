/*
 * Holds one linked-object row in which type, state and lock come back as numeric ids rather than
 * names, and access level as a plain int. Each property takes its value from the column named in
 * its attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjects2Mode1OutputDto
    {
        [ColumnAttribute("_ID_LINK")]
        public int IdLink { get; set; }

        [ColumnAttribute("_ID_VERSION")]
        public int IdVersion { get; set; }

        [ColumnAttribute("_TYPE_ORDER")]
        public int TypeOrder { get; set; }

        [ColumnAttribute("_ID_TYPE")]
        public int IdType { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_ID_STATE")]
        public int IdState { get; set; }

        /// <summary>
        /// Revision is a plain int next to the string Version column.
        /// </summary>
        [ColumnAttribute("_REVISION")]
        public int Revision { get; set; }

        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [ColumnAttribute("_ID_UNIT")]
        public string IdUnit { get; set; }

        [ColumnAttribute("_ID_LOCK")]
        public int IdLock { get; set; }

        /// <summary>
        /// AccessLevel is a raw int here. Other classes in this namespace read the same
        /// _ACCESSLEVEL column into the AccessLevels enum, so values from this class must be
        /// compared as numbers.
        /// </summary>
        [ColumnAttribute("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_GUID")]
        public string Guid { get; set; }
    }
}

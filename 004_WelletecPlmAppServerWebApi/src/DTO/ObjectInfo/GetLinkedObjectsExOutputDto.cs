/*
 * Holds one linked-object row with type and state as names and Document as an int, plus assembly
 * and usage columns. Access level and lock state are read into enums. Each property is bound
 * through the column name in its attribute.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedObjectsExOutputDto
    {
        [ColumnAttribute("_ID_VERSION")]
        public int VersionId { get; set; }

        [ColumnAttribute("_TYPE")]
        public string Type { get; set; }

        [ColumnAttribute("_DOCUMENT")]
        public int Document { get; set; }

        [ColumnAttribute("_STATE")]
        public string State { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_ASSEMBLY")]
        public string Assembly { get; set; }

        /// <summary>
        /// The quantities are plain double, so neither can be null in this class.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double MinQuantity { get; set; }

        [ColumnAttribute("_MAX_QUANTITY")]
        public double MaxQuantity { get; set; }

        [ColumnAttribute("_ID_MEASURE")]
        public string MeasureId { get; set; }

        /// <summary>
        /// The _USAGE column is read into a property spelled UsAge, and callers must use that exact
        /// spelling.
        /// </summary>
        [ColumnAttribute("_USAGE")]
        public int UsAge { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        /// <summary>
        /// Lock state is read into ObjectLockedVariants rather than a numeric lock id.
        /// </summary>
        [ColumnAttribute("_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }
    }
}

/*
 * Describes one row of a linked-object result. Each public property carries a ColumnAttribute that
 * names the column it is read from, so property names and column names can differ. Link, version
 * and document ids are ints, descriptive fields are strings, and access level and lock state are
 * typed as enums from the WebApi Enums namespace.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo
{
    public class GetLinkedFastOutputDto
    {
        [ColumnAttribute("_ID_LINK")]
        public int IdLink { get; set; }

        [ColumnAttribute("_ID_VERSION")]
        public int IdVersion { get; set; }

        [ColumnAttribute("_TYPE")]
        public string Type { get; set; }

        [ColumnAttribute("_PRODUCT")]
        public string Product { get; set; }

        [ColumnAttribute("_VERSION")]
        public string Version { get; set; }

        [ColumnAttribute("_STATE")]
        public string State { get; set; }

        [ColumnAttribute("_DOCUMENT")]
        public int Document { get; set; }

        /// <summary>
        /// The quantities are double?, unlike MinCalc and MaxCalc below. A row can therefore hold
        /// null for a missing minimum or maximum quantity, while the calculated bounds always hold
        /// a number, defaulting to 0.
        /// </summary>
        [ColumnAttribute("_MIN_QUANTITY")]
        public double? MinQuantity { get; set; }
        
        [ColumnAttribute("_MAX_QUANTITY")]
        public double? MaxQuantity { get; set; }

        [ColumnAttribute("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }

        [ColumnAttribute("_LABEL")]
        public int Label { get; set; }

        [ColumnAttribute("_LABEL_NAME")]
        public string LabelName { get; set; }

        [ColumnAttribute("_LOCKED")]
        public ObjectLockedVariants Locked { get; set; }

        [ColumnAttribute("_ID_UNIT")]
        public string IdUnit { get; set; }

        [ColumnAttribute("_ID_MEASURE")]
        public string IdMeasure { get; set; }

        [ColumnAttribute("_UNIT")]
        public string Unit { get; set; }

        [ColumnAttribute("_MEASURE")]
        public string Measure { get; set; }

        /// <summary>
        /// MinCalc and MaxCalc are read from columns separate from the quantity columns above. They
        /// are non-nullable, so they never report null.
        /// </summary>
        [ColumnAttribute("_MIN_CALC")]
        public double MinCalc { get; set; }

        [ColumnAttribute("_MAX_CALC")]
        public double MaxCalc { get; set; }
    }
}

using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Row for numbering sequences. _PATTERN may be null. _MAXVAL is null when there is no upper
    /// bound. _CYCLED is an int flag, and _CURRENT_VALUE, _INCREMENT and _MINVAL are always
    /// present.
    /// </summary>
    internal class DtoCVI_GetSequences
    {
        /// <summary>
        /// Id.
        /// </summary>
        [Column]
        public int _ID { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [Column]
        public string _NAME { get; set; }

        /// <summary>
        /// Pattern.
        /// </summary>
        [ColumnNullable]
        public string _PATTERN { get; set; }

        /// <summary>
        /// CurrentValue.
        /// </summary>
        [Column]
        public int _CURRENT_VALUE { get; set; }

        /// <summary>
        /// Increment.
        /// </summary>
        [Column]
        public int _INCREMENT { get; set; }

        /// <summary>
        /// Minval.
        /// </summary>
        [Column]
        public int _MINVAL { get; set; }

        /// <summary>
        /// Maxval.
        /// </summary>
        [ColumnNullable]
        public int? _MAXVAL { get; set; }

        /// <summary>
        /// Cycled.
        /// </summary>
        [Column]
        public int _CYCLED { get; set; }
    }
}

/*
 * Numerator details row: id, name, pattern, current value, increment, limits and a cycled flag,
 * each bound to its column by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    public class V3_GetInfoAboutNumeratorOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Format is filled from _PATTERN, not from a column named after the property.
        /// </summary>
        [Column("_PATTERN")]
        public string Format { get; set; }

        [Column("_CURRENT_VALUE")]
        public long CurrentValue { get; set; }

        [Column("_INCREMENT")]
        public int Increment { get; set; }

        [Column("_MINVAL")]
        public long MinValue { get; set; }

        [Column("_MAXVAL")]
        public long MaxValue { get; set; }

        /// <summary>
        /// IsCycled is an int here, not a bool, so it holds the column's number.
        /// </summary>
        [Column("_CYCLED")]
        public int IsCycled { get; set; }
    }
}

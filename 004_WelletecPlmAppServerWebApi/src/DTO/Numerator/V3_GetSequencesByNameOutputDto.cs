/*
 * Sequence row found by name: id, name, format, current value, limits, increment and a cycled
 * flag, each tied to a column by a Column attribute.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    public class V3_GetSequencesByNameOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_FORMAT")]
        public string Format { get; set; }

        /// <summary>
        /// The current value and both limits are long, while the increment is an int.
        /// </summary>
        [Column("_CURRVAL")]
        public long CurrentValue { get; set; }

        [Column("_MINVAL")]
        public long MinValue { get; set; }

        [Column("_MAXVAL")]
        public long MaxValue { get; set; }

        [Column("_INC")]
        public int Increment { get; set; }

        [Column("_CYCLED")]
        public int IsCycled { get; set; }
    }
}

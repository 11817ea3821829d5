using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    /// <summary>
    /// Sequences found by name. The columns are _FORMAT, _CURRVAL and _INC here, while
    /// GetInfoAboutNumeratorOutputDto reads _PATTERN, _CURRENT_VALUE and _INCREMENT, so the two
    /// Column sets must not be swapped.
    /// </summary>
    public class GetSequencesByNameOutputDto
    {
        /// <summary>
        /// id последовательности
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// имя последовательности
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// маска форматирования
        /// </summary>
        [Column("_FORMAT")]
        public string Format { get; set; }

        /// <summary>
        /// текущее значение
        /// </summary>
        [Column("_CURRVAL")]
        public long CurrentValue { get; set; }

        /// <summary>
        /// Минимальное значение
        /// </summary>
        [Column("_MINVAL")]
        public long MinValue { get; set; }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        [Column("_MAXVAL")]
        public long MaxValue { get; set; }

        /// <summary>
        /// шаг инкремента
        /// </summary>
        [Column("_INC")]
        public int Increment { get; set; }

        /// <summary>
        /// флаг цикличности последовательности
        /// </summary>
        [Column("_CYCLED")]
        public int Cycled { get; set; }
    }
}

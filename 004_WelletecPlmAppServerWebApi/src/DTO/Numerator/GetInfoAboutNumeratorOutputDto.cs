using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    /// <summary>
    /// Numerator details. Cycled is an int flag, while the input DTOs send IsCycled as a bool.
    /// CurrentValue, MinValue and MaxValue are long; Increment is int.
    /// </summary>
    public class GetInfoAboutNumeratorOutputDto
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
        [Column("_PATTERN")]
        public string Pattern { get; set; }

        /// <summary>
        /// Текущее значение
        /// </summary>
        [Column("_CURRENT_VALUE")]
        public long CurrentValue { get; set; }

        /// <summary>
        /// шаг инкремента
        /// </summary>
        [Column("_INCREMENT")]
        public int Increment { get; set; }

        /// <summary>
        /// минимальное значение
        /// </summary>
        [Column("_MINVAL")]
        public long MinValue { get; set; }

        /// <summary>
        /// максимальное значение
        /// </summary>
        [Column("_MAXVAL")]
        public long MaxValue { get; set; }

        /// <summary>
        /// флаг циклической последовательности
        /// </summary>
        [Column("_CYCLED")]
        public int Cycled { get; set; }
    }
}

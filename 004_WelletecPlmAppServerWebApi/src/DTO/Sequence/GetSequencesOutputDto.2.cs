using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.Sequence
{
    /// <summary>
    /// Выходной DTO GetSequences.
    /// </summary>
    public class GetSequencesOutputDto
    {
        /// <summary>
        /// Идентификатор последовательности.
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// Имя.
        /// </summary>
        [Column("_NAME")]
        public string Name { get; set; }

        /// <summary>
        /// Шаблон генерации значений.
        /// </summary>
        [Column("_PATTERN")]
        public string Pattern { get; set; }

        /// <summary>
        /// Текущее значение.
        /// </summary>
        [Column("_CURRENT_VALUE")]
        public long CurrentValue { get; set; }

        /// <summary>
        /// Шаг генерации следующего значения.
        /// </summary>
        [Column("_INCREMENT")]
        public int Increment { get; set; }

        /// <summary>
        /// Минимальное число, используемое в генерации.
        /// </summary>
        [Column("_MINVAL")]
        public long MinValue { get; set; }

        /// <summary>
        /// Максимальное число для использования в генерации.
        /// </summary>
        [ColumnNullable("_MAXVAL")]
        public long? MaxValue { get; set; }

        /// <summary>
        /// Признак зацикливания при превышении максимального числа.
        /// </summary>
        [Column("_CYCLED")]
        public int Cycled { get; set; }
    }
}

namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    /// <summary>
    /// Входные данные для UpdateNumerator в NumeratorController
    /// </summary>
    public class UpdateNumeratorInputDto
    {
        /// <summary>
        /// <para>Id последовательности</para>
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// <para>Имя последовательности</para>
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// <para>Маска форматирования последовательности</para>
        /// </summary>
        public string Patterns { get; set; }

        /// <summary>
        /// <para>Шаг приращения последовательности</para>
        /// <remarks>
        /// <para>Значение параметра в данном контексте не имеет особого смысла.</para>
        /// <para>Эквивалентно увеличению CurrentValue на заданную величину.</para>
        /// <para>Параметр оставлен для совместимости с предыдущей версией АРМа и сервера БД</para>
        /// </remarks>
        /// </summary>
        public int Step { get; set; }
        
        /// <summary>
        /// <para>Минимальное значение последовательности</para>
        /// </summary>
        public long MinValue { get; set; }

        /// <summary>
        /// <para>Максимальное значение последовательности</para>
        /// </summary>
        public long MaxValue { get; set; }

        /// <summary>
        /// <para>Циклическая последовательность</para>
        /// </summary>
        public bool IsCycled { get; set; }
    }
}

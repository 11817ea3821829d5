namespace Welletec.Plm.AppServer.WebApi.DTO.Numerator
{
    /// <summary>
    /// Входные данные для CreateNumerator в NumeratorController
    /// </summary>
    public class CreateNumeratorInputDto
    {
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

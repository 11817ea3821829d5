namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Статусы для объектов (ссылок) при сравнении вида составов
    /// </summary>
    public enum ComparisonResultType
    {
        /// <summary>
        /// Статус объекта неизвестен или не присвоен
        /// </summary>
        crUndefined = 0,

        /// <summary>
        /// Объекты (ссылки) идентичны
        /// </summary>
        crEqual = 1,

        /// <summary>
        /// Объекты (ссылки) не равны, но являются идентичными по заданному критерию
        /// </summary>
        crIdentical = 2,

        /// <summary>
        /// Объекты (ссылки) не равны, не являются идентичными по заданному критерию
        /// </summary>
        crDifference = 3,

        /// <summary>
        /// Объекты (ссылки) удалены
        /// </summary>
        crCleared = 4,

        /// <summary>
        /// Объекты (ссылки) добавлены
        /// </summary>
        crFilled = 5,

        /// <summary>
        /// Произошли ошибки в процессе сравнения
        /// </summary>
        crError = 6,

        /// <summary>
        /// Ошибка конфигурации сравнения
        /// </summary>
        crConfigCompareError = 7,

        /// <summary>
        /// Ошибка конфигурации эталона
        /// </summary>
        crConfigEtalonError = 8
    }
}

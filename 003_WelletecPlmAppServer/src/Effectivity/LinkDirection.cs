namespace Welletec.Plm.AppServer.Effectivity
{
    /// <summary>
    /// Направления анализа структуры для сводного действия
    /// </summary>
    public enum LinkDirection
    {
        /// <summary>
        /// Вертикальная структура - вниз
        /// </summary>
        VerticalDown,

        /// <summary>
        /// Вертикальная структура - вверх
        /// </summary>
        VerticalUp,

        /// <summary>
        /// Горизонтальная структура
        /// </summary>
        Horizontal
    }
}

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// Типы моделей сравнения
    /// </summary>
    public enum ModelType
    {
        /// <summary>
        /// Модель сравнения
        /// </summary>
        mtComparison = 0,

        /// <summary>
        /// Модель эталона
        /// </summary>
        mtEtalon = 1
    }
}

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    /// <summary>
    /// типы моделей сравнения
    /// </summary>
    public enum ModelType 
    {
        /// <summary>
        /// Values are implicit: mtComparison is 0 and so the default, mtEtalon is 1.
        /// </summary>
        mtComparison,       // модель объекта сравнения 
        mtEtalon            // эталонная модель
    }
}

namespace Welletec.Plm.AppServer.Measurements
{
    /// <summary>
    /// Направление конвертации
    /// </summary>
    internal enum ConvertDirection
    {
        /// <summary>
        /// По базовой единице измерения.
        /// </summary>
        FromBase,

        /// <summary>
        /// В базовую единицу измерения.
        /// </summary>
        ToBase
    }
}

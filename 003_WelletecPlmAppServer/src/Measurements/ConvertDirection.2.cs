namespace Welletec.Plm.AppServer.Measurements
{
    /// <summary>
    /// Направление преобразования величины
    /// </summary>
    internal enum ConvertDirection
    {
        /// <summary>
        /// Из базовой в производную
        /// </summary>
        FromBase = 0,

        /// <summary>
        /// Из производной в базовую
        /// </summary>
        ToBase = 1
    }
}

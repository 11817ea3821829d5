namespace Welletec.Plm.DbAccess
{
    /// <summary>
    /// Output values are available only after the query has run.
    /// </summary>
    public interface IDbParameterProvider
    {
        /// <summary>
        /// Возвращает значение выходного параметра
        /// </summary>
        /// <typeparam name="T">Тип возвращаемого значения</typeparam>
        /// <param name="p">Имя параметра</param>
        /// <returns>Значение параметра</returns>
        T GetOutputParameter<T>(string p);
    }
}

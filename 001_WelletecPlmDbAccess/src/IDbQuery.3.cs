using System;
using System.Data;

namespace Welletec.Plm.DbAccess
{
    /// <summary>
    /// Receives the reader once the caller has finished reading it by hand.
    /// </summary>
    public delegate void DbQueryFetchingCompletedDelegate(IDataReader reader);

    public interface IDbQuery : IDbParameterProvider
    {
        /// <summary>
        /// The fetcher reads the result set and its return value becomes the result.
        /// </summary>
        TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher);

        /// <summary>
        /// Событие, возникающее после окончания ручного чтения данных пользователем
        /// </summary>
        event DbQueryFetchingCompletedDelegate FetchingCompleted;
    }
}

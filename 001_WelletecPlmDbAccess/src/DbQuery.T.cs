/*
 * Typed wrapper that forwards execution, output parameters and FetchingCompleted subscriptions to
 * an untyped IDbQuery, and adds ExecuteList, which maps the returned rows to a List<T> through
 * DbMapper.
 */
using System.Data;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.DbAccess;

/// <summary> Запрос к базе данных с поддержкой маппинга. </summary>
/// <inheritdoc cref="IDbQuery{T}"/>
internal class DbQuery<T> : IDbQuery<T> where T : class
{
    private readonly IDbQuery _query;

    /// <inheritdoc />
    public DbQuery(IDbQuery query)
    {
        _query = query;
    }

    /// <inheritdoc />
    public event DbQueryFetchingCompletedDelegate? FetchingCompleted
    {
        // Handlers attach to the wrapped query itself, so they receive the buffered reader that
        // query replays.
        add => _query.FetchingCompleted += value;
        remove => _query.FetchingCompleted -= value;
    }

    /// <inheritdoc />
    public TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher)
    {
        return _query.ExecuteReader(fetcher);
    }

    /// <inheritdoc />
    public List<T> ExecuteList()
    {
        return ExecuteReader(DbMapper.MapToList<T>);
    }

    /// <inheritdoc />
    public TResult GetOutputParameter<TResult>(string p)
    {
        return _query.GetOutputParameter<TResult>(p);
    }
}

/*
 * Query contracts: run a reader through a caller's fetcher, with a completion event and output
 * parameters, or get rows as a List<T>.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Data;

namespace Welletec.Plm.DbAccess;

public interface IDbQuery : IDbParameterProvider
{
    event DbQueryFetchingCompletedDelegate? FetchingCompleted;
    TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher);
}

public interface IDbQuery<T> : IDbQuery
    where T : class
{
    List<T> ExecuteList();
}

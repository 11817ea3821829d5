using System;

namespace Welletec.Plm.DbAccess;

/// <summary>
/// A query handed to the executor that reads it (Result.Single, Result.List ...).
/// </summary>
public static class DbQueryExtensions
{
	public static TResult Execute<T, TResult>(this IDbQuery<T> query, Func<IDbQuery<T>, TResult> executor)
		where T : class
	{
		return executor(query);
	}
}

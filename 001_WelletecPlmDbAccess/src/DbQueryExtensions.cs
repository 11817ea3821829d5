using System;
using System.Collections.Generic;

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

	public static List<T> List<T>(this IDbQuery<T> query) where T : class => Result.List(query);

	public static T Single<T>(this IDbQuery<T> query) where T : class => Result.Single(query);

	public static T SingleOrDefault<T>(this IDbQuery<T> query) where T : class => Result.SingleOrDefault(query);
}

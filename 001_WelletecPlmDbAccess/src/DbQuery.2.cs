/*
 * Base for executable queries: subclasses supply the command, the query text and the parameters.
 * The sync and async entry points share one implementation that takes an async flag, and the sync
 * one blocks on its result. Every execution is timed and logged as a DbCallLogPacket, whether it
 * succeeds or fails, and a DbException is rethrown as the session's DbInvocationException. When
 * FetchingCompleted has subscribers, the rows are buffered, so the fetcher and each subscriber see
 * the same rows. Static helpers rewrite &name& macros and :name: placeholders in query text, and
 * DbQuery<T> wraps a query to map its rows into a list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.Common.Log;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.DbAccess;

internal abstract class DbQuery : IDbQuery, IDbParameterProvider
{
    protected static readonly QueryParameters EmptyQueryParameters = new();
    /// <summary>
    /// Matches a placeholder such as ":OrderId:", whose name starts with a letter or underscore;
    /// group 1 is the bare name.
    /// </summary>
    private static readonly Regex ParameterRegex =
        new(@":([a-zA-Z_]\w*):", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public DbSession DbSession { get; }

    public string Name { get; }

    public int CommandTimeout { get; set; } = 0;

    public abstract string QueryText { get; }

    public abstract QueryParameters Parameters { get; }

    public DbQuery(string name, DbSession session)
    {
        Name = name;
        DbSession = session;
    }

    /// <summary>
    /// With async false the command runs synchronously, so the returned task is already complete
    /// when GetResult is called.
    /// </summary>
    public void ExecuteNonQuery() => ExecuteNonQueryAsync(false, CancellationToken.None).GetAwaiter().GetResult();

    public Task ExecuteNonQueryAsync(CancellationToken cancellationToken) => ExecuteNonQueryAsync(true, cancellationToken);

    protected virtual async Task ExecuteNonQueryAsync(bool async, CancellationToken cancellationToken)
    {
        var start = Stopwatch.StartNew();
        using var cmd = CreateCommand();
        try
        {
            await ExecuteCommandNonQueryAsync(cmd, async, cancellationToken);
            // Runs only after a successful execute and before the call is logged.
            FinishCommandExecute(cmd);
            LogDbCall(null, start.Elapsed);
        }
        catch (Exception e)
        {
            LogDbCall(e, start.Elapsed);
            // For a DbException this throws the translated exception; for any other exception it
            // returns, and the original is rethrown.
            ProcessException(e);
            throw;
        }
    }

    public TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher) => ExecuteReaderAsync(fetcher, false, CancellationToken.None).GetAwaiter().GetResult();

    public Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, CancellationToken cancellationToken)
        => ExecuteReaderAsync(fetcher, true, cancellationToken);

    public event DbQueryFetchingCompletedDelegate FetchingCompleted;

    protected virtual async Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, bool async, CancellationToken cancellationToken)
    {
        var start = Stopwatch.StartNew();
        BufferedReader bufferedReader = null;
        TResult result;
        try
        {
            using var cmd = CreateCommand();
            using var reader = await ExecuteCommandReaderAsync(cmd, async, cancellationToken);
            // Buffering happens only when there are subscribers, and it reads the whole result set
            // into memory before the fetcher runs.
            if (FetchingCompleted is not null)
                bufferedReader = new BufferedReader(reader);

            result = fetcher(bufferedReader ?? reader);
            // Remaining result sets are skipped and the reader is closed before
            // FinishCommandExecute runs.
            if (!reader.IsClosed)
            {
                while (reader.NextResult())
                {
                }

                reader.Close();
            }

            FinishCommandExecute(cmd);
            LogDbCall(null, start.Elapsed);
        }
        catch (Exception e)
        {
            LogDbCall(e, start.Elapsed);
            ProcessException(e);
            throw;
        }

        // Subscribers run only after success and outside the try, so an exception they throw is
        // neither logged as a database failure nor translated.
        if (FetchingCompleted is not null)
            foreach (var @delegate in FetchingCompleted.GetInvocationList())
            {
                // Rewinds before each subscriber, so each one sees every row from the start.
                bufferedReader.Reset();
                ((DbQueryFetchingCompletedDelegate)@delegate)(bufferedReader);
            }

        return result;
    }

    private void ProcessException(Exception e)
    {
        if (e is DbException)
            throw DbSession.CreateDbInvocationException(e);
    }

    protected virtual async Task ExecuteCommandNonQueryAsync(DbCommand cmd, bool async, CancellationToken cancellationToken)
    {
        if (async)
            await cmd.ExecuteNonQueryAsync(cancellationToken);
        else
            cmd.ExecuteNonQuery();
    }

    protected virtual async Task<IDataReader> ExecuteCommandReaderAsync(DbCommand cmd, bool async, CancellationToken cancellationToken)
    {
        if (async)
            return await cmd.ExecuteReaderAsync(cancellationToken);
        return cmd.ExecuteReader();
    }

    protected abstract DbCommand CreateCommand();

    protected virtual void FinishCommandExecute(DbCommand cmd) { }

    /// <summary>
    /// A null value gives default(T), and a value already of type T is returned as is. Otherwise
    /// the value is converted to the underlying type. Example: T = int? with a decimal 5 converts
    /// to TypeCode Int32, giving 5 as int?.
    /// </summary>
    public T GetOutputParameter<T>(string p)
    {
        var parameter = Parameters[p];
        if (parameter.Value is null) return default;

        if (parameter.Value is T result)
            return result;

        var underlyingType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return (T)Convert.ChangeType(parameter.Value, Type.GetTypeCode(underlyingType));
    }

    private void LogDbCall(Exception e, TimeSpan duration)
    {
        Logger.LogPacket(Tags.TraceDbCall, new DbCallLogPacket
        {
            ScriptName = Name,
            Server = DbSession.ServerName,
            Database = DbSession.DatabaseName,
            Username = DbSession.UserCredential?.Username,
            Duration = duration,
            Parameters = Parameters,
            ErrorMessage = e?.Message
        });
    }

    protected static string InlineMacroParameters(string queryText, QueryParameters parameters)
    {
        // Each macro parameter replaces every &name& case-insensitively with its value's text.
        foreach (var parameter in parameters.Where(x => x.IsMacro))
            queryText = Regex.Replace(queryText, "&" + parameter.ParameterName + "&",
                EscapeSpecialCharsInRegexReplacement(parameter.Value.ToString()),
                RegexOptions.IgnoreCase);
        return queryText;
    }

    /// <summary>
    /// A Regex replacement treats $ as special, so it is doubled: "a$1" becomes "a$$1", which
    /// inserts the literal "a$1".
    /// </summary>
    protected static string EscapeSpecialCharsInRegexReplacement(string replacement)
    {
        if (replacement is null) return null;
        replacement = replacement.Replace("$", "$$");
        return replacement;
    }

    protected static string ReplaceParameterPlaceholders(string queryText, string parameterPrefix,
        Func<string, bool> parameterMatcher)
    {
        var parameterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        return ParameterRegex.Replace(queryText, m =>
        {
            var parameterName = m.Groups[1].Value;
            if (parameterNames.Contains(parameterName))
                return parameterPrefix + parameterName;
            if (parameterMatcher(parameterName))
            {
                parameterNames.Add(parameterName);
                return parameterPrefix + parameterName;
            }
            return m.Value;
        });
    }
}

/// <summary>
/// Typed wrapper that forwards to an IDbQuery; ExecuteList maps the rows to T with DbMapper.
/// </summary>
internal class DbQuery<T> : IDbQuery<T> where T : class
{
    private readonly IDbQuery _query;

    public DbQuery(IDbQuery query) { _query = query; }
    public TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher) => _query.ExecuteReader(fetcher);
    public event DbQueryFetchingCompletedDelegate FetchingCompleted
    {
        add => _query.FetchingCompleted += value;
        remove => _query.FetchingCompleted -= value;
    }

    public List<T> ExecuteList()
    {
        return ExecuteReader(Common.Mapping.DbMapper.MapToList<T>);
    }

    /// <summary>
    /// The wrapped query must also implement IDbParameterProvider, or this cast throws
    /// InvalidCastException.
    /// </summary>
    public TResult GetOutputParameter<TResult>(string p) => ((IDbParameterProvider)_query).GetOutputParameter<TResult>(p);
}

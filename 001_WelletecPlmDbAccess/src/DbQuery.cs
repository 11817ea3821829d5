/*
 * Base for database queries: subclasses supply the command, query text and parameters. This class
 * runs the command synchronously or asynchronously through one shared async path, times it, and
 * logs a DbCall packet on success and on failure. DbException is turned into the session's
 * DbInvocationException. For reader calls, results are buffered whenever FetchingCompleted has
 * subscribers, so each handler can replay the rows after the fetcher. Static helpers rewrite query
 * text by inlining &name& macro parameters and converting :name: placeholders to a provider
 * prefix.
 */
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Welletec.Plm.Common.Log;

namespace Welletec.Plm.DbAccess;

/// <summary> Базовый класс запросов к базе данных. </summary>
internal abstract class DbQuery : IDbQuery
{
    protected static readonly QueryParameters EmptyQueryParameters = new QueryParameters();

    public DbSession DbSession { get; }

    public string Name { get; }

    /// <inheritdoc />
    public abstract string QueryText { get; }

    /// <inheritdoc />
    public abstract QueryParameters Parameters { get; }

    /// <inheritdoc />
    public event DbQueryFetchingCompletedDelegate? FetchingCompleted;

    /// <inheritdoc />
    public int CommandTimeout { get; set; }

    /// <inheritdoc />
    public DbQuery(string name, DbSession session)
    {
        Name = name;
        DbSession = session;
    }

    /// <inheritdoc />
    public void ExecuteNonQuery()
    {
        // With async false the shared path runs the blocking provider calls, and GetResult
        // rethrows the original exception rather than an AggregateException.
        ExecuteNonQueryAsync(false, CancellationToken.None).GetAwaiter().GetResult();
    }

    public Task ExecuteNonQueryAsync(CancellationToken cancellationToken)
    {
        return ExecuteNonQueryAsync(true, cancellationToken);
    }

    /// <inheritdoc />
    protected virtual async Task ExecuteNonQueryAsync(bool async, CancellationToken cancellationToken)
    {
        var start = Stopwatch.StartNew();
        using var cmd = CreateCommand();
        try
        {
            // FinishCommandExecute runs before the success log, so an exception from it is logged
            // and processed as a failed call.
            await ExecuteCommandNonQueryAsync(cmd, async, cancellationToken);
            FinishCommandExecute(cmd);
            LogDbCall(null, start.Elapsed);
        }
        catch (Exception e)
        {
            LogDbCall(e, start.Elapsed);
            // A DbException is replaced by the session's DbInvocationException thrown from inside
            // ProcessException; any other exception is rethrown unchanged by the next line.
            ProcessException(e);
            throw;
        }
    }

    /// <inheritdoc />
    public TResult ExecuteReader<TResult>(Func<IDataReader, TResult> fetcher)
    {
        return ExecuteReaderAsync(fetcher, false, CancellationToken.None).GetAwaiter().GetResult();
    }

    public Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, CancellationToken cancellationToken)
    {
        return ExecuteReaderAsync(fetcher, true, cancellationToken);
    }

    /// <inheritdoc />
    protected virtual async Task<TResult> ExecuteReaderAsync<TResult>(Func<IDataReader, TResult> fetcher, bool async, CancellationToken cancellationToken)
    {
        var start = Stopwatch.StartNew();
        BufferedReader? bufferedReader = null;
        TResult result;
        try
        {
            using var cmd = CreateCommand();
            using var reader = await ExecuteCommandReaderAsync(cmd, async, cancellationToken);
            // Buffering happens only when someone subscribed, because handlers must reread rows
            // the fetcher has already consumed.
            if (FetchingCompleted != null) // переоткрыть таблицу, переиспользовать
            {
                bufferedReader = new BufferedReader(reader);
            }

            // The fetcher gets the buffered copy when there are subscribers, otherwise the live
            // reader.
            result = fetcher(bufferedReader ?? reader);
            // Any remaining result sets are stepped through and the reader closed before
            // FinishCommandExecute runs.
            if (!reader.IsClosed)
            {
                do
                {
                } while (reader.NextResult());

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

        // Handlers run after the command is disposed and outside the try, so their exceptions are
        // neither logged nor converted.
        if (FetchingCompleted != null)
        {
            var invocationList = FetchingCompleted.GetInvocationList();
            foreach (var handler in invocationList)
            {
                // Rewinding before each handler gives every handler all rows; with two handlers,
                // both start from the first row.
                bufferedReader!.Reset();
                ((DbQueryFetchingCompletedDelegate)handler)(bufferedReader);
            }
        }

        return result;
    }

    private void ProcessException(Exception e)
    {
        if (e is DbException)
        {
            throw DbSession.CreateDbInvocationException(e);
        }
    }

    /// <inheritdoc />
    protected virtual async Task ExecuteCommandNonQueryAsync(DbCommand cmd, bool async, CancellationToken cancellationToken)
    {
        if(async)
        {
            await cmd.ExecuteNonQueryAsync(cancellationToken);
        }
        else
        {
            cmd.ExecuteNonQuery();
        }
    }

    /// <inheritdoc />
    protected virtual async Task<IDataReader> ExecuteCommandReaderAsync(DbCommand cmd, bool @async, CancellationToken cancellationToken)
    {
        if (@async)
        {
            return await cmd.ExecuteReaderAsync(cancellationToken);
        }

        return cmd.ExecuteReader();
    }

    /// <inheritdoc />
    protected virtual void FinishCommandExecute(DbCommand cmd)
    {
    }

    /// <inheritdoc />
    protected abstract DbCommand CreateCommand();

    /// <inheritdoc />
    public T? GetOutputParameter<T>(string p)
    {
        var val = Parameters[p];
        // A null value yields default(T), e.g. null for int? or 0 for int.
        if (val.Value is null)
        {
            return default;
        }

        if (val.Value is T tVal)
        {
            return tVal;
        }

        // Values of another type are converted to T's underlying type; for T = int? and a stored
        // long 5, the result is the int 5.
        var expectedValueType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return (T?)Convert.ChangeType(val.Value, Type.GetTypeCode(expectedValueType));
    }

    /// <inheritdoc />
    private void LogDbCall(Exception? e, TimeSpan duration)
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

    /// <summary>
    /// Captures the name between colons; it must start with a letter or underscore and may continue
    /// with word characters.
    /// </summary>
    private static readonly Regex ParameterRegex = new Regex(@":([a-zA-Z_]\w*):", RegexOptions.Compiled | RegexOptions.CultureInvariant); // Match with any PL/SQL parameter name, that appears as ":SOMETHING:"  

    /// <summary> Заменить все вхождения параметра в скрипт </summary>
    protected static string InlineMacroParameters(string queryText, QueryParameters parameters)
    {
        foreach (var param in parameters.Where(x => x.IsMacro))
        {
            // Each macro's "&name&" occurrences are replaced case-insensitively by the parameter
            // value's text.
            queryText = Regex.Replace(queryText, "&" + param.ParameterName + "&", EscapeSpecialCharsInRegexReplacement(param.Value.ToString()), RegexOptions.IgnoreCase);
        }

        return queryText;
    }

    /// <summary> Экранировать в строке спец. символы функции Regex.Replace(input, pattern, replacement) </summary>
    protected static string? EscapeSpecialCharsInRegexReplacement(string replacement)
    {
        // A null replacement is returned as null.
        if (replacement is null)
        {
            return replacement;
        }

        // Doubling "$" keeps the value literal in Regex.Replace: "a$1" becomes "a$$1", which
        // inserts "a$1" rather than a group reference.
        replacement = replacement.Replace("$", "$$");
        return replacement;
    }

    /// <summary> Заменить префикс параметров скрипта </summary>
    protected static string ReplaceParameterPlaceholders(string queryText, string parameterPrefix, Func<string, bool> parameterMatcher)
    {
        // Accepted names are cached per call, case-insensitively, so the matcher runs once per
        // distinct name. Each occurrence keeps its own spelling: with prefix "@", ":id: and :ID:"
        // becomes "@id and @ID".
        var knownParameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        return ParameterRegex.Replace(queryText, m =>
        {
            var cleanName = m.Groups[1].Value;
            if (knownParameters.Contains(cleanName))
            {
                return parameterPrefix + cleanName;
            }

            if (parameterMatcher(cleanName))
            {
                knownParameters.Add(cleanName);
                return parameterPrefix + cleanName;
            }

            // Names the matcher rejects stay as written, colons included.
            return m.Value;
        });
    }
}

/*
 * Opens and owns a single connection to SQL Server or PostgreSQL and hides the provider
 * differences behind one API. The connection info decides both the provider and which of each
 * paired value (query text, table name, loader or query factory) is used, via Select and Invoke.
 * The connection is opened lazily by EnsureConnected and closed for good by Close; afterwards the
 * session cannot be reopened. At most one transaction scope is active at a time, and the extension
 * class builds queries, commands, transactions and deadlock retries on top of these internal
 * members. The first command sent can be prefixed with a per-provider context initialization
 * script that is produced only once per session.
 */
namespace Welletec.Plm.DbAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    using Welletec.Plm.Common;
    using Welletec.Plm.Common.Mapping;

    using Microsoft.Data.SqlClient;

    using Npgsql;

    public class DbSession : IDisposable
    {
        private readonly string _applicationName;
        private readonly DbSessionConnectionOptions _options;

        /// <summary>
        /// Keeps the most recent scope even after it has been committed or rolled back; Active
        /// tells whether it still counts as the current transaction.
        /// </summary>
        internal DbTransactionScope _transactionScope;
        /// <summary>
        /// Set by Close and never cleared, so any later Open or EnsureConnected throws.
        /// </summary>
        private bool _isClosed = false;

        /// <summary>
        /// Set once by ContextInitialized; from then on TryGetContextInitializationQuery returns
        /// false.
        /// </summary>
        private bool _contextInitialized = false;

        /// <summary>
        /// Default retry count for RepeatDeadLock when the caller passes none; it is static, so
        /// changing it affects every session.
        /// </summary>
        public static int MaxDeadLockRepeats { get; set; } = 10;

        public DbConnectionInfo ConnectionInfo { get; }

        public string DatabaseName { get; private set; }

        public string ServerName => ConnectionInfo.ServerName;

        public DbServerType ServerType => ConnectionInfo.DbType;

        public string ServerUserID { get; private set; }

        public string UserStartedService => string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.UserName : Environment.UserDomainName + "\\" + Environment.UserName;

        public string ServerPassword { get; private set; }

        public DbUserCredential UserCredential { get; set; }

        /// <summary>
        /// Null both when no scope exists and when the current scope is no longer active.
        /// </summary>
        internal DbTransaction DbTransaction => _transactionScope?.Active ?? false ? _transactionScope.DbTransaction : null;

        internal DbConnection DbConnection { get; private set; }

        public bool IsOpen => DbConnection?.State.HasFlag(System.Data.ConnectionState.Open) ?? false;


        /// <summary>
        /// Stores settings only; no connection is created until Open or EnsureConnected. A null
        /// options argument falls back to a default options object.
        /// </summary>
        public DbSession(DbConnectionInfo connectionInfo, string userId, string password, string applicationName, DbSessionConnectionOptions? options = null)
        {
            this.ConnectionInfo = connectionInfo;
            this.DatabaseName = this.ConnectionInfo.DatabaseName;
            this.ServerUserID = userId;
            this.ServerPassword = password;
            this._applicationName = applicationName;
            this._options = options ?? new DbSessionConnectionOptions();
        }

        /// <summary>
        /// Opens only when the connection is missing or not in the Open state; a broken or closed
        /// connection object is replaced by a new one.
        /// </summary>
        public void EnsureConnected()
        {
            if (!this.IsOpen)
                this.Open();
        }

        /// <summary>
        /// Runs the shared path with async set to false, so every awaited step completes
        /// synchronously and GetResult does not block on I/O.
        /// </summary>
        public void Open() => OpenAsync(false, CancellationToken.None).GetAwaiter().GetResult();

        public Task OpenAsync(CancellationToken cancellationToken) => this.OpenAsync(true, cancellationToken);

        private async Task OpenAsync(bool async, CancellationToken cancellationToken)
        {
            // Opening twice, or opening after Close, is treated as a usage error.
            if (this.IsOpen || this._isClosed)
                throw new InvalidOperationException();

            try
            {
                DbConnection conn;
                // The concrete type of the connection info picks the provider; any other type
                // throws and ends up in the catch below, which rethrows it unchanged.
                switch (this.ConnectionInfo)
                {
                    case SqlConnectionInfo sql:
                        conn = this.CreateSqlConnection(sql);
                        break;
                    case PostgreSqlConnectionInfo psql:
                        conn = this.CreatePostgreSqlConnection(psql);
                        break;
                    default:
                        throw new InvalidOperationException();
                }

                this.DbConnection = conn;

                if (async)
                    await this.DbConnection.OpenAsync(cancellationToken);
                else
                    this.DbConnection.Open();
            }
            catch (Exception ex)
            {
                // Leaves the session without a half-opened connection, so IsOpen stays false and a
                // later Open can try again.
                this.DbConnection?.Close();
                this.DbConnection = null;

                // Only provider errors are wrapped in the provider-specific exception; all other
                // exceptions keep their original type and stack.
                if (ex is DbException dbex)
                    throw this.CreateDbInvocationException(ex);

                throw;
            }
        }

        /// <summary>
        /// Wraps a provider error so that callers such as RepeatDeadLock can reach the original
        /// provider exception through InnerException. Unknown connection info types throw instead
        /// of returning.
        /// </summary>
        internal DbInvocationException CreateDbInvocationException(Exception exception)
        {
            switch (this.ConnectionInfo)
            {
                case SqlConnectionInfo:
                    return new DbExceptions.MsSqlDbInvocationException(exception);
                case PostgreSqlConnectionInfo:
                    return new DbExceptions.PostgresDbInvocationException(exception);
            };

            throw new InvalidOperationException(exception.Message, exception);
        }

        /// <summary>
        /// Disposes the transaction scope before the connection that it uses. The finally block
        /// marks the session closed even if either disposal throws.
        /// </summary>
        public void Close()
        {
            try
            {
                this._transactionScope?.Dispose();
                this._transactionScope = null;

                this.DbConnection?.Dispose();
                this.DbConnection = null;
            }
            finally
            {
                this._isClosed = true;
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>
        /// Does not call EnsureConnected, so the connection must already exist; DatabaseName is
        /// updated only after the provider call succeeds.
        /// </summary>
        public void ChangeDatabase(string dbName)
        {
            this.DbConnection.ChangeDatabase(dbName);
            this.DatabaseName = dbName;
        }

        /// <summary>
        /// Bulk-inserts records into the table named for the current server type. The caller's
        /// callback configures a fresh TypeMapping, and each mapped column is loaded into a
        /// destination column with the same name. For example, with useBinaryMode false on
        /// PostgreSQL the text-mode loader is used.
        /// </summary>
        public void LoadTable<T>(IEnumerable<T> records, string sqlTable, string postgreSqlTable, Func<TypeMapping<T>, TypeMapping<T>> mapping, bool useBinaryMode = true)
        {
            // Records are materialized once so the reader is built over a collection instead of a
            // lazily evaluated sequence.
            var list = records as ICollection<T> ?? records.ToList();
            var mapping2 = mapping(new TypeMapping<T>());
            using (var reader = new EnumerableReader<T>(list, mapping2))
            {
                var mapping3 = mapping2.Columns.Select(x => new BulkLoaderColumnMapping {
                    DbType = x.ColumnType,
                    Source = x.Name,
                    Destination = x.Name,
                    IsUnicode = x.IsUnicode
                });

                var destinationTable = this.Select(sqlTable, postgreSqlTable);
                this.CreateBulkLoader(useBinaryMode).Load(reader, destinationTable, mapping3.ToArray());
            }
        }

        /// <summary>
        /// Binary mode maps to no options; text mode sets the PostgreSQL text flag, which the SQL
        /// Server loader receives but the shown code does not inspect.
        /// </summary>
        public IBulkLoader CreateBulkLoader(bool binaryMode = true) => this.CreateBulkLoader(binaryMode ? BulkLoaderOptions.None : BulkLoaderOptions.PostgreSqlTextMode);

        public IBulkLoader CreateBulkLoader(BulkLoaderOptions options)
        {
            this.EnsureConnected();

            // Only the factory for the current server type is called, so a loader for the other
            // provider is never constructed.
            return this.Invoke<IBulkLoader>(
                () => new DbAccess.SqlBulkLoader(this, options),
                () => !options.HasFlag(BulkLoaderOptions.PostgreSqlTextMode)
                    ? new DbAccess.PostgreSqlBulkLoader(this)
                    : new DbAccess.PostgreSqlTextBulkLoader(this));
        }

        internal DbTransactionScope InternalBeginTransaction()
        {
            this.EnsureConnected();

            // A second transaction may start only after the previous scope has been committed,
            // rolled back or disposed.
            if (this._transactionScope?.Active ?? false)
                throw new InvalidOperationException("Ошибка при старте транзакции, транзакция уже запущена");

            // The new scope replaces the stored one, so DbTransaction always refers to the latest
            // scope.
            return this._transactionScope = new DbTransactionScope(this.DbConnection.BeginTransaction());
        }

        internal void InternalRollbackTransaction()
        {
            this._transactionScope?.Rollback();
        }

        /// <summary>
        /// Picks the query text for the current server type and then follows the same path as a
        /// single-text query.
        /// </summary>
        internal DbQuery InternalCreateQuery(string name, string sqlText, string postgreSqlText, QueryParameters? parameters = null)
        {
            var queryText = this.Select(sqlText, postgreSqlText);
            return this.InternalCreateQuery(name, queryText, parameters);
        }

        internal DbQuery InternalCreateQuery(string name, string queryText, QueryParameters? parameters = null)
        {
            // The connection is opened even when the text turns out to be blank.
            this.EnsureConnected();

            // Blank or whitespace-only text produces a query whose non-query execution does
            // nothing, so optional scripts can be left empty for one provider.
            if (string.IsNullOrWhiteSpace(queryText))
                return new EmptyQuery();

            return this.Invoke<DbQuery>(
                () => new SqlQuery(name, this, queryText, parameters),
                () => new PostgreSqlQuery(name, this, queryText, parameters));
        }

        /// <summary>
        /// Chooses a factory with Select and invokes only that one.
        /// </summary>
        private T Invoke<T>(Func<T> sqlAction, Func<T> postgreSqlAction) => this.Select(sqlAction, postgreSqlAction)();

        /// <summary>
        /// Returns the argument that matches the server type from the connection info; any other
        /// server type throws.
        /// </summary>
        private T Select<T>(T sqlValue, T postgreSqlValue)
        {
            switch (this.ServerType)
            {
                case DbServerType.MsSql:
                    return sqlValue;
                case DbServerType.PostgreSql:
                    return postgreSqlValue;
            }

            throw new InvalidOperationException();
        }

        private DbConnection CreateSqlConnection(SqlConnectionInfo connectionInfo)
        {
            // An empty or null user id switches to integrated security; otherwise the user id and
            // password are added below.
            var builder = new SqlConnectionStringBuilder {
                DataSource = connectionInfo.Server,
                InitialCatalog = connectionInfo.DatabaseName,
                IntegratedSecurity = string.IsNullOrEmpty(this.ServerUserID),
                ApplicationName = this._applicationName,
                ConnectTimeout = this._options.ConnectTimeout,
                Pooling = this._options.Pooling,
                MinPoolSize = this._options.MinPoolSize,
                MaxPoolSize = this._options.MaxPoolSize,
            };

            if (!builder.IntegratedSecurity)
            {
                builder.UserID = ServerUserID;
                builder.Password = this.ServerPassword;
            }

            return new SqlConnection(builder.ConnectionString);
        }

        private DbConnection CreatePostgreSqlConnection(PostgreSqlConnectionInfo info)
        {
            // Username and Password are set even when integrated security is chosen. The search
            // path lists ora_dbo before public. With NoResetOnClose, pooled connections keep their
            // session state when closed; the PostgreSQL initialization script below runs its own
            // RESET and DISCARD statements.
            var builder = new NpgsqlConnectionStringBuilder {
                Database = info.DatabaseName,
                Host = info.Host,
                Port = info.Port,
                IntegratedSecurity = string.IsNullOrEmpty(this.ServerUserID),
                Username = this.ServerUserID,
                Password = this.ServerPassword,
                ApplicationName = this._applicationName,
                SearchPath = "ora_dbo,public",
                Timeout = this._options.ConnectTimeout,
                Pooling = this._options.Pooling,
                MinPoolSize = this._options.MinPoolSize,
                MaxPoolSize = this._options.MaxPoolSize,
                NoResetOnClose = true,
            };

            // Only for this application name is the command timeout set to 0, which Npgsql treats
            // as no limit.
            if (this._applicationName == "DbMigrationTool")
            {
                builder.CommandTimeout = 0;
            }

            return new NpgsqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// Marks the initialization script as sent; calling it a second time is an error.
        /// </summary>
        internal void ContextInitialized()
        {
            if (this._contextInitialized)
                throw new InvalidOperationException();

            this._contextInitialized = true;
        }

        /// <summary>
        /// Returns the script to run before the first command, and how many result sets it
        /// produces, until ContextInitialized has been called. Other server types return false with
        /// a null script.
        /// </summary>
        internal bool TryGetContextInitializationQuery(out string prependQuery, out int fetchCount)
        {
            prependQuery = null;
            fetchCount = 0;

            if (this._contextInitialized)
                return false;

            if (this.ServerType == DbServerType.MsSql)
                prependQuery = this.GetSqlServerContextInitializationQuery();
            else if (this.ServerType == DbServerType.PostgreSql)
                prependQuery = this.GetPostgreSqlContextInitializationQuery(out fetchCount);
            else
                return false;

            return true;
        }

        /// <summary>
        /// Sets the date format and turns off ANSI warnings; with a credential it also sets
        /// CONTEXT_INFO to a binary literal built from a fixed prefix, the user id and the session
        /// id.
        /// </summary>
        private string GetSqlServerContextInitializationQuery()
        {
            var builder = new StringBuilder("SET DATEFORMAT dmy\r\nSET ANSI_WARNINGS OFF\r\n");
            if (this.UserCredential != null)
            {
                // Eight uppercase hex digits with leading zeros, for example user id 255 gives
                // 000000FF.
                var lhUserID = this.UserCredential.UserId.ToString("X8");
                var lhUserSession = HexEncoder.Encode(this.UserCredential.UserSession.ToByteArray());
                builder.Append("SET CONTEXT_INFO 0x583B9541").Append(lhUserID).Append(lhUserSession);
            }

            builder.AppendLine();
            return builder.ToString();
        }

        /// <summary>
        /// Resets session state left by an earlier user of the pooled connection and ends with a
        /// single SELECT that can also store the user and session ids.
        /// </summary>
        private string GetPostgreSqlContextInitializationQuery(out int fetchCount)
        {
            var builder = new StringBuilder(
                "SET SESSION AUTHORIZATION DEFAULT;\r\n" +
                "RESET ALL;\r\n" +
                "DEALLOCATE ALL;\r\n" +
                "CLOSE ALL;\r\n" +
                "UNLISTEN *;\r\n" +
                "DISCARD SEQUENCES;\r\n" +
                "DISCARD TEMP;\r\n" +
                "select pg_advisory_unlock_all()");

            if (UserCredential != null)
            {
                // The third argument false makes the setting last for the session rather than the
                // current transaction. The values are written as text, for example user id 42
                // gives '42', and the Guid uses its default hyphenated form.
                builder.Append($", set_config('dt_id.lv_current_uid', '{this.UserCredential.UserId}', false)");
                builder.Append($", set_config('dt_id.lv_current_sid', '{this.UserCredential.UserSession}', false)");
            }

            builder.AppendLine(";");
            // The script yields one result set from the final SELECT; the SQL Server script has
            // only SET statements and leaves the count at zero.
            fetchCount = 1;
            return builder.ToString();
        }

        /// <summary>
        /// Clears the provider's pools for every connection string in the process, not only this
        /// session's.
        /// </summary>
        public static void ClearAllPools(DbServerType serverType)
        {
            switch (serverType)
            {
                case DbServerType.MsSql:
                    SqlConnection.ClearAllPools();
                    break;
                case DbServerType.PostgreSql:
                    NpgsqlConnection.ClearAllPools();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// Public entry points that build queries, commands and transactions on top of the session's
    /// internal members.
    /// </summary>
    public static class DbSessionExtension
    {
        /// <summary>
        /// Wraps the non-generic query for the selected provider into a typed query.
        /// </summary>
        public static IDbQuery<T> CreateQuery<T>(this DbSession db, string name, string sqlText, string postgreSqlText, QueryParameters? parameters = null) where T : class
            => new DbQuery<T>(db.CreateQuery(name, sqlText, postgreSqlText, parameters));

        public static IDbQuery CreateQuery(this DbSession db, string name, string sqlText, string postgreSqlText, QueryParameters? parameters = null)
            => db.InternalCreateQuery(name, sqlText, postgreSqlText, parameters);

        public static IDbQuery CreateQuery(this DbSession db, string name, string queryText, QueryParameters? parameters = null)
            => db.InternalCreateQuery(name, queryText, parameters);

        /// <summary>
        /// Runs the script for the current server type right away and returns the query itself,
        /// typed as IDbParameterProvider. Blank text for that server type runs nothing.
        /// </summary>
        public static IDbParameterProvider ExecuteCommand(this DbSession db, string scriptName, string sqlText, string postgreSqlText, QueryParameters? parameters = null)
        {
            var query = db.InternalCreateQuery(scriptName, sqlText, postgreSqlText, parameters);
            query.ExecuteNonQuery();
            return query;
        }

        public static async Task<IDbParameterProvider> ExecuteCommandAsync(this DbSession db, string scriptName, string sqlText, string postgreSqlText, QueryParameters? parameters, CancellationToken cancellationToken)
        {
            var query = db.InternalCreateQuery(scriptName, sqlText, postgreSqlText, parameters);
            await query.ExecuteNonQueryAsync(cancellationToken);
            return query;
        }

        public static IDbParameterProvider ExecuteCommand(this DbSession db, string scriptName, string queryText, QueryParameters? parameters = null)
        {
            var query = db.InternalCreateQuery(scriptName, queryText, parameters);
            query.ExecuteNonQuery();
            return query;
        }

        public static async Task<IDbParameterProvider> ExecuteCommandAsync(this DbSession db, string scriptName, string queryText, QueryParameters? parameters, CancellationToken cancellationToken)
        {
            var query = db.InternalCreateQuery(scriptName, queryText, parameters);
            await query.ExecuteNonQueryAsync(cancellationToken);
            return query;
        }

        public static DbTransactionScope BeginTransaction(this DbSession db) => db.InternalBeginTransaction();
        /// <summary>
        /// Each attempt opens a new transaction and commits only if the action returns. If the
        /// action throws, disposing the scope ends the transaction without a commit, and a deadlock
        /// leads to another attempt, so the action may run more than once.
        /// </summary>
        public static void BeginTransactionAndRepeatDeadLock(this DbSession db, Action action)
            => db.RepeatDeadLock(() => {
                using (var ts = db.BeginTransaction())
                {
                    action();
                    ts.Commit();
                }
            });

        /// <summary>
        /// Same as the Action overload, returning the action's result from the attempt that
        /// committed.
        /// </summary>
        public static T BeginTransactionAndRepeatDeadLock<T>(this DbSession db, Func<T> action)
            => db.RepeatDeadLock(() => {
                using (var ts = db.BeginTransaction())
                {
                    var result = action();
                    ts.Commit();
                    return result;
                }
            });

        public static void RepeatDeadLock(this DbSession db, Action action, int? maxDeadLockRepeats = null) => db.RepeatDeadLock<object>(() => { action(); return null; }, maxDeadLockRepeats);
        /// <summary>
        /// Retries the action when the provider reports a deadlock, up to the given count or the
        /// static default. Any other exception propagates on the first failure.
        /// </summary>
        public static T RepeatDeadLock<T>(this DbSession db, Func<T> action, int? maxDeadLockRepeats = null)
        {
            db.EnsureConnected();

            // Inside an active transaction the action runs once with no retries.
            if (db.DbTransaction != null)
            {
                return action();
            }
            else
            {
                // The check below counts down after testing, so with 10 the action runs up to 11
                // times: ten retries and then a rethrow. A value of 0 or less means a single
                // attempt.
                int repeats = maxDeadLockRepeats ?? DbSession.MaxDeadLockRepeats;
                while (true)
                {
                    try
                    {
                        return action();
                    }
                    catch (DbInvocationException ex) when (HasDeadlockError(ex))
                    {
                        if (repeats-- <= 0)
                            throw;

                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Inspects only the wrapped provider exception: PostgreSQL SQLSTATE 40P01 and SQL Server
        /// error 1205, the providers' deadlock codes.
        /// </summary>
        private static bool HasDeadlockError(DbInvocationException ex)
        {
            switch (ex.InnerException)
            {
                case PostgresException { SqlState: "40P01" }:
                    return true;
                case SqlException { Number: 1205 }:
                    return true;
                default:
                    return false;
            }
        }
    }
}

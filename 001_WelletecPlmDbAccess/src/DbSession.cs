/*
 * Wraps one connection to either SQL Server or PostgreSQL, and uses the connection kind or
 * ServerType to choose the connection string, query class and bulk loader. A session opens once,
 * on demand through EnsureConnected before a query, transaction or bulk load, and cannot be
 * reopened after Close. It tracks at most one active DbTransactionScope, exposed internally
 * through DbTransaction. It also keeps a flag recording that the per-connection context query has
 * run. DbSessionExtension adds the public query, command and transaction helpers, including a
 * retry that reruns a whole action when the server reports a deadlock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DbAccess.DbExceptions;
using Microsoft.Data.SqlClient;
using Npgsql;


namespace Welletec.Plm.DbAccess
{
	/// <summary>
	/// Устанавливает соединение с РСУБД и выполняет запросы
	/// </summary>
	public class DbSession : IDisposable
	{
		/// <summary>
		/// Shared by every session and used by RepeatDeadLock when no per-call limit is given; it
		/// counts retries, not attempts, so 10 allows up to 11 runs.
		/// </summary>
		public static int MaxDeadLockRepeats { get; set; } = 10;

		public DbConnectionInfo ConnectionInfo { get; }

		public string DatabaseName { get; private set; }

		public string ServerName => ConnectionInfo.ServerName;

		public DbServerType ServerType => ConnectionInfo.DbType;

		public string ServerUserID { get; private set; }

		public string UserStartedService => !string.IsNullOrEmpty(Environment.UserDomainName)
			? Environment.UserDomainName + "\\" + Environment.UserName
			: Environment.UserName;

		public string ServerPassword { get; private set; }

		public DbUserCredential UserCredential { get; set; }

		public int StartVersionNumber { get; set; }

		/// <summary>
		/// Last scope started on this session; it may already be inactive after commit, rollback or
		/// dispose, and the next BeginTransaction replaces it.
		/// </summary>
		internal DbTransactionScope _transactionScope;

		private readonly string _applicationName;

		private readonly DbSessionConnectionOptions _options;

		/// <summary>
		/// Set by Close, even when Close fails, and never cleared, so any later Open throws.
		/// </summary>
		private bool _isClosed;

		/// <summary>
		/// Set once by ContextInitialized; after that TryGetContextInitializationQuery offers no
		/// query.
		/// </summary>
		private bool _contextInitialized;

		/// <summary>
		/// Null unless the current scope is still active, so a committed, rolled back or disposed
		/// transaction is never handed out.
		/// </summary>
		internal DbTransaction DbTransaction => _transactionScope?.Active ?? false ? _transactionScope.DbTransaction : null;

		internal DbConnection DbConnection { get; private set; }

		/// <summary>
		/// A null connection counts as closed; HasFlag is used because ConnectionState is a flags
		/// enum.
		/// </summary>
		public bool IsOpen => (DbConnection?.State ?? ConnectionState.Closed).HasFlag(ConnectionState.Open);

		/// <summary>
		/// Устанавливает соединение с РСУБД
		/// </summary>
		/// <param name="connectionInfo">Информация о соединении</param>
		/// <param name="userId">Идентификатор пользователя для соединения с сервером (для Windows-авторизации оставляется пустым)</param>
		/// <param name="password">Пароль пользователя для соединения с сервером (для Windows-авторизации оставляется пустым)</param>
		/// <param name="applicationName">Наименование приложения. Будет в логах</param>
		public DbSession(
			DbConnectionInfo connectionInfo,
			string userId,
			string password,
			string applicationName,
			DbSessionConnectionOptions options = null)
		{
			ConnectionInfo = connectionInfo;

			DatabaseName = ConnectionInfo.DatabaseName;
			ServerUserID = userId;
			ServerPassword = password;
			_applicationName = applicationName;
			// Missing options fall back to defaults, so _options is never null afterwards.
			_options = options ?? new DbSessionConnectionOptions();
		}

		/// <summary>
		/// After Close this still reaches Open, which throws because the session is single-use.
		/// </summary>
		public void EnsureConnected()
		{
			if (!IsOpen)
			{
				Open();
			}
		}

		public void Open()
		{
			// With async false the inner method never awaits, so blocking on its result finishes
			// synchronously.
			OpenAsync(false, CancellationToken.None).GetAwaiter().GetResult();
		}

		public Task OpenAsync(CancellationToken cancellationToken)
		{
			return OpenAsync(true, cancellationToken);
		}

		private async Task OpenAsync(bool async, CancellationToken cancellationToken)
		{
			// Opening twice, or opening again after Close, throws.
			if (IsOpen || _isClosed)
			{
				throw new InvalidOperationException();
			}

			try
			{
				// The concrete type of ConnectionInfo chooses the provider here, not ServerType.
				switch (ConnectionInfo)
				{
					case SqlConnectionInfo sqlServerConnectionInfo:
						DbConnection = CreateSqlConnection(sqlServerConnectionInfo);
						break;
					case PostgreSqlConnectionInfo postgreSqlConnectionInfo:
						DbConnection = CreatePostgreSqlConnection(postgreSqlConnectionInfo);
						break;
					default:
						throw new InvalidOperationException();
				}

				if (async)
				{
					await DbConnection.OpenAsync(cancellationToken);
				}
				else
				{
					DbConnection.Open();
				}
			}
			catch (Exception exception)
			{
				// A failed open leaves DbConnection null and _isClosed false, so Open may be
				// called again.
				DbConnection?.Close();
				DbConnection = null;

				// Provider errors are wrapped per server type; other exceptions propagate
				// unchanged.
				if (exception is DbException)
				{
					throw CreateDbInvocationException(exception);
				}

				throw;
			}
		}

		/// <summary>
		/// Unknown connection kinds become InvalidOperationException carrying the original
		/// exception as inner.
		/// </summary>
		internal DbInvocationException CreateDbInvocationException(Exception exception)
		{
			return ConnectionInfo switch
			{
				SqlConnectionInfo => new MsSqlDbInvocationException(exception),
				PostgreSqlConnectionInfo => new PostgresDbInvocationException(exception),
				_ => throw new InvalidOperationException(exception.Message, exception)
			};
		}

		public void Close()
		{
			try
			{
				// The scope is disposed first so no transaction is still open when the reset
				// script runs.
				_transactionScope?.Dispose();
				_transactionScope = null;

				// Connections are built with NoResetOnClose, so Npgsql does not reset state when
				// returning them to the pool. This script clears settings, prepared statements,
				// cursors, listeners, sequences, temp tables and advisory locks instead.
				if (DbConnection is NpgsqlConnection pgConnection && pgConnection.State == ConnectionState.Open)
				{
					try
					{
						using (var resetCommand = pgConnection.CreateCommand())
						{
							resetCommand.CommandText = @"
SET SESSION AUTHORIZATION DEFAULT;
RESET ALL;
DEALLOCATE ALL;
CLOSE ALL;
UNLISTEN *;
DISCARD SEQUENCES;
DISCARD TEMP;
select pg_advisory_unlock_all();
                        ";
							resetCommand.ExecuteNonQuery();
						}
					}
					catch
					{
						// Корректное освобождение не удалось
						pgConnection.Close();
						// The pool is cleared as well, so a connection left in an unknown state is
						// not handed out again.
						NpgsqlConnection.ClearPool(pgConnection);
					}
				}

				DbConnection?.Dispose();
				DbConnection = null;
			}
			finally
			{
				// Marked closed even when disposal throws.
				_isClosed = true;
			}
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// Needs an open connection; DatabaseName changes only after the switch succeeds.
		/// </summary>
		public void ChangeDatabase(string dbName)
		{
			DbConnection.ChangeDatabase(dbName);
			DatabaseName = dbName;
		}

		public void LoadTable<T>(
			IEnumerable<T> records,
			string sqlTable,
			string postgreSqlTable,
			Func<TypeMapping<T>, TypeMapping<T>> mapping,
			bool useBinaryMode = true)
		{
			// Sequences that are not collections are copied into a list once, before the reader is
			// built.
			var collection = records as ICollection<T> ?? records.ToList();
			// The caller's function configures a fresh TypeMapping. Its columns drive both the
			// reader and the bulk column list.
			var typeMapping = mapping(new TypeMapping<T>());

			using var reader = new EnumerableReader<T>(collection, typeMapping);

			// Source and destination both use the mapped name, so the target table's column names
			// must equal the mapping's names.
			var bulkMapping = typeMapping
				.Columns
				.Select(x => new BulkLoaderColumnMapping
				{
					DbType = x.ColumnType,
					Source = x.Name,
					Destination = x.Name,
					IsUnicode = x.IsUnicode,
				});

			var table = Select(sqlTable, postgreSqlTable);
			CreateBulkLoader(useBinaryMode).Load(reader, table, bulkMapping.ToArray());
		}

		public IBulkLoader CreateBulkLoader(bool binaryMode = true)
		{
			// Passing false selects PostgreSQL text mode. On SQL Server, SqlBulkLoader always
			// receives the options as given.
			return CreateBulkLoader(binaryMode ? BulkLoaderOptions.Default : BulkLoaderOptions.PostgreSqlTextMode);
		}

		public IBulkLoader CreateBulkLoader(BulkLoaderOptions options)
		{
			EnsureConnected();

			// Only the factory for the current server type runs. For PostgreSQL, the text-mode
			// flag picks the text loader over the binary one.
			return Invoke<IBulkLoader>(
				() => new SqlBulkLoader(this, options),
				() => options.HasFlag(BulkLoaderOptions.PostgreSqlTextMode)
					? new PostgreSqlTextBulkLoader(this)
					: new PostgreSqlBulkLoader(this));
		}

		internal DbTransactionScope InternalBeginTransaction()
		{
			EnsureConnected();

			// Only one active transaction per session. An earlier scope that was committed, rolled
			// back or disposed does not block a new one.
			if (_transactionScope?.Active ?? false)
			{
				throw new InvalidOperationException("Ошибка при старте транзакции, транзакция уже запущена");
			}

			var transaction = DbConnection.BeginTransaction();

			return _transactionScope = new DbTransactionScope(transaction);
		}

		internal void InternalRollbackTransaction()
		{
			// Does nothing when no scope exists; an inactive scope ignores rollback as well.
			_transactionScope?.Rollback();
		}

		internal DbQuery InternalCreateQuery(string name, string sqlText, string postgreSqlText, QueryParameters parameters)
		{
			string queryText = Select(sqlText, postgreSqlText);
			return InternalCreateQuery(name, queryText, parameters);
		}

		internal DbQuery InternalCreateQuery(string name, string queryText, QueryParameters parameters)
		{
			// The connection is opened even when the text turns out to be blank.
			EnsureConnected();

			// Null, empty or whitespace text yields EmptyQuery, whose non-query execution
			// completes without doing anything.
			if (string.IsNullOrWhiteSpace(queryText))
			{
				return new EmptyQuery();
			}

			return Invoke<DbQuery>(
				sqlAction: () => new SqlQuery(name, this, queryText, parameters),
				postgreSqlAction: () => new PostgreSqlQuery(name, this, queryText, parameters)
			);
		}

		private T Invoke<T>(Func<T> sqlAction, Func<T> postgreSqlAction)
		{
			// Select picks one factory, and only that factory is invoked.
			return Select(sqlAction, postgreSqlAction).Invoke();
		}

		private T Select<T>(T sqlValue, T postgreSqlValue)
		{
			// Any server type other than MsSql or PostgreSql throws.
			return ServerType switch
			{
				DbServerType.MsSql => sqlValue,
				DbServerType.PostgreSql => postgreSqlValue,
				_ => throw new InvalidOperationException()
			};
		}

		private DbConnection CreateSqlConnection(SqlConnectionInfo connectionInfo)
		{
			// A null or empty user id switches to Windows integrated security; MARS is enabled on
			// every SQL Server connection.
			var sqlConnectionStringBuilder = new SqlConnectionStringBuilder
			{
				DataSource = connectionInfo.Server,
				InitialCatalog = connectionInfo.DatabaseName,
				IntegratedSecurity = string.IsNullOrEmpty(ServerUserID),
				ApplicationName = _applicationName,
				ConnectTimeout = _options.ConnectTimeout,
				Pooling = _options.Pooling,
				MinPoolSize = _options.MinPoolSize,
				MaxPoolSize = _options.MaxPoolSize,
				MultipleActiveResultSets = true
			};

			// Explicit credentials are added only for SQL authentication.
			if (!sqlConnectionStringBuilder.IntegratedSecurity)
			{
				sqlConnectionStringBuilder.UserID = ServerUserID;
				sqlConnectionStringBuilder.Password = ServerPassword;
			}

			return new SqlConnection(sqlConnectionStringBuilder.ConnectionString);
		}

		private DbConnection CreatePostgreSqlConnection(PostgreSqlConnectionInfo info)
		{
			// Unqualified names resolve in ora_dbo first, then in public. NoResetOnClose pairs
			// with the reset script in Close.
			var postgresConnectionStringBuilder = new NpgsqlConnectionStringBuilder
			{
				Database = info.DatabaseName,
				Host = info.Host,
				Port = info.Port,
				Username = ServerUserID,
				Password = ServerPassword,
				ApplicationName = _applicationName,
				SearchPath = "ora_dbo,public",
				Timeout = _options.ConnectTimeout,
				Pooling = _options.Pooling,
				MinPoolSize = _options.MinPoolSize,
				MaxPoolSize = _options.MaxPoolSize,
				NoResetOnClose = true,
			};

			// A command timeout of 0 removes the time limit, and only for this application name.
			if (_applicationName == "DbMigrationTool")
			{
				postgresConnectionStringBuilder.CommandTimeout = 0;
			}

			return new NpgsqlConnection(postgresConnectionStringBuilder.ConnectionString);
		}

		internal void ContextInitialized()
		{
			// Allowed once per session; a second call throws.
			if (_contextInitialized)
			{
				throw new InvalidOperationException();
			}

			_contextInitialized = true;
		}

		/// <summary>
		/// Returns false once the context is initialized, or for an unknown server type. Otherwise
		/// it returns the text to prepend and the number of rows that text yields.
		/// </summary>
		internal bool TryGetContextInitializationQuery(out string prependQuery, out int fetchCount)
		{
			prependQuery = null;
			fetchCount = 0;

			if (_contextInitialized)
			{
				return false;
			}

			if (ServerType == DbServerType.MsSql)
			{
				prependQuery = GetSqlServerContextInitializationQuery();
			}
			else if (ServerType == DbServerType.PostgreSql)
			{
				prependQuery = GetPostgreSqlContextInitializationQuery(out fetchCount);
			}
			else
			{
				return false;
			}

			return true;
		}

		private string GetSqlServerContextInitializationQuery()
		{
			// Every SQL Server session gets day-month-year date parsing and ANSI warnings turned
			// off.
			var result = new StringBuilder("SET DATEFORMAT dmy\r\nSET ANSI_WARNINGS OFF\r\n");

			if (UserCredential != null)
			{
				// CONTEXT_INFO gets a fixed 4-byte prefix, then the user id as 8 hex digits (255
				// gives 000000FF), then the 16 bytes of the session GUID hex-encoded.
				string userIdHex = UserCredential.UserId.ToString("X8");
				string sessionHex = HexEncoder.Encode(UserCredential.UserSession.ToByteArray());
				result.Append("SET CONTEXT_INFO 0x583B9541").Append(userIdHex).Append(sessionHex);
			}

			// Ends the line whether or not credentials were present.
			result.AppendLine();

			return result.ToString();
		}

		private string GetPostgreSqlContextInitializationQuery(out int fetchCount)
		{
			var result = new StringBuilder();

			if (UserCredential != null)
			{
				result.Append("select ");
				// Passing false to set_config keeps the values for the whole session rather than
				// only the current transaction.
				result.Append("set_config('dt_id.lv_current_uid', '").Append(UserCredential.UserId).Append("', false)");
				result.Append(", set_config('dt_id.lv_current_sid', '").Append(UserCredential.UserSession).Append("', false)");
			}
			else
			{
				// Without credentials a trivial select still returns one row, so fetchCount stays
				// valid.
				result.Append("select 1");
			}

			result.AppendLine(";");
			// Both branches build a single select that returns exactly one row.
			fetchCount = 1;

			return result.ToString();
		}

		/// <summary>
		/// Clears every pool of the chosen provider in the process, not only the pools used by this
		/// session.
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

	public static class DbSessionExtension
	{
		/// <summary>
		/// The typed variant wraps the untyped query in DbQuery&lt;T&gt;.
		/// </summary>
		public static IDbQuery<T> CreateQuery<T>(this DbSession db, string name, string sqlText, string postgreSqlText, QueryParameters parameters = null)
			where T : class
		{
			return new DbQuery<T>(CreateQuery(db, name, sqlText, postgreSqlText, parameters));
		}

		public static IDbQuery CreateQuery(this DbSession db, string name, string sqlText, string postgreSqlText, QueryParameters parameters = null)
		{
			return db.InternalCreateQuery(name, sqlText, postgreSqlText, parameters);
		}

		public static IDbQuery CreateQuery(this DbSession db, string name, string queryText, QueryParameters parameters = null)
		{
			return db.InternalCreateQuery(name, queryText, parameters);
		}

		/// <summary>
		/// Runs the command at once and returns the executed query itself as its parameter
		/// provider.
		/// </summary>
		public static IDbParameterProvider ExecuteCommand(this DbSession db, string scriptName, string sqlText, string postgreSqlText, QueryParameters parameters = null)
		{
			var query = db.InternalCreateQuery(scriptName, sqlText, postgreSqlText, parameters);
			query.ExecuteNonQuery();

			return query;
		}

		public static async Task<IDbParameterProvider> ExecuteCommandAsync(this DbSession db, string scriptName, string sqlText, string postgreSqlText, QueryParameters parameters, CancellationToken cancellationToken)
		{
			var query = db.InternalCreateQuery(scriptName, sqlText, postgreSqlText, parameters);
			await query.ExecuteNonQueryAsync(cancellationToken);

			return query;
		}

		public static IDbParameterProvider ExecuteCommand(this DbSession db, string scriptName, string queryText, QueryParameters parameters = null)
		{
			var query = db.InternalCreateQuery(scriptName, queryText, parameters);
			query.ExecuteNonQuery();

			return query;
		}

		public static async Task<IDbParameterProvider> ExecuteCommandAsync(this DbSession db, string scriptName, string queryText, QueryParameters parameters, CancellationToken cancellationToken)
		{
			var query = db.InternalCreateQuery(scriptName, queryText, parameters);
			await query.ExecuteNonQueryAsync(cancellationToken);

			return query;
		}

		public static DbTransactionScope BeginTransaction(this DbSession db)
		{
			return db.InternalBeginTransaction();
		}

		/// <summary>
		/// Each attempt starts its own transaction. On a deadlock the using block disposes it, so
		/// the next attempt's BeginTransaction is not rejected. Inside an outer active transaction
		/// the action runs once, and BeginTransaction throws.
		/// </summary>
		public static void BeginTransactionAndRepeatDeadLock(this DbSession db, Action action)
		{
			db.RepeatDeadLock(() =>
			{
				using var tr = db.BeginTransaction();
				action();
				tr.Commit();
			});
		}

		public static T BeginTransactionAndRepeatDeadLock<T>(this DbSession db, Func<T> action)
		{
			return db.RepeatDeadLock(() =>
			{
				using var tr = db.BeginTransaction();
				var result = action();
				tr.Commit();

				return result;
			});
		}

		public static void RepeatDeadLock(this DbSession db, Action action, int? maxDeadLockRepeats = default)
		{
			RepeatDeadLock<object>(db, () =>
			{
				action();
				return null;
			}, maxDeadLockRepeats);
		}

		public static T RepeatDeadLock<T>(this DbSession db, Func<T> action, int? maxDeadLockRepeats = default)
		{
			db.EnsureConnected();

			if (db.DbTransaction != null)
			{
				// Внутри транзакции делать retry на дедлоках бессмысленно и опасно
				return action();
			}

			// A null limit falls back to the shared static value.
			int totalRepetitions = maxDeadLockRepeats ?? DbSession.MaxDeadLockRepeats;

			while (true)
			{
				try
				{
					return action.Invoke();
				}
				catch (DbInvocationException ex) when (HasDeadlockError(ex))
				{
					// The check reads the value before decrementing. A limit of 2 gives three
					// attempts and rethrows on the third deadlock, and 0 means no retry.
					if (totalRepetitions-- <= 0)
					{
						throw;
					}
				}
			}
		}

		private static bool HasDeadlockError(DbInvocationException ex)
		{
			// Only the inner provider exception is inspected. Errors not wrapped in
			// DbInvocationException never reach this check and are not retried.
			switch (ex.InnerException)
			{
				// PostgreSQL reports a deadlock as SQLSTATE 40P01.
				case PostgresException pex when pex.SqlState == PostgresErrorCodes.DeadlockDetected:
					return true;
				case SqlException sqlEx when sqlEx.Number == 1205: // Transaction (Process ID %d) was deadlocked *
					return true;
				default:
					return false;
			}
		}
	}
}

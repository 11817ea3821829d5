/*
 * Runs a query against PostgreSQL through Npgsql, in plain SQL or exec mode. The constructor
 * parses the text with PostgreSqlExecStatementParser and sorts the colon bindings into a cursor
 * binding, input bindings and output bindings. CreateCommand must run before the execute methods,
 * because it sets the count of result sets from a context-initialisation query placed in front of
 * the command, which the execute methods skip before reading. Exec mode is rewritten as select *
 * from f(...), plus a fetch from a named portal when a cursor is bound. Output values are read
 * from the first result row and written back into Parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Welletec.Plm.Common.Extensions;
using Npgsql;

namespace Welletec.Plm.DbAccess
{
	internal class PostgreSqlQuery : DbQuery
	{
		private const string ParameterPrefix = "@";
		private const string CursorPortalName = "cr";
		private const string CursorParameterName = "pcr";

		/// <summary>
		/// Shared by all instances; Interlocked makes each portal name, cr1, cr2 and so on, unique
		/// across threads.
		/// </summary>
		private static int CursorPortalIndex;
		private bool _needInitializeContext;
		/// <summary>
		/// Number of result sets produced by the prepended initialisation text; they must be
		/// skipped before the query's own results.
		/// </summary>
		private int _prependQueryFetchCount;
		private readonly PostgreSqlExecStatementParser _parser;
		private readonly PostgreSqlExecStatementBinding _cursorBinding;

		public override string QueryText { get; }
		public override QueryParameters Parameters { get; }

		private readonly List<PostgreSqlExecStatementBinding> _outputBindings = new List<PostgreSqlExecStatementBinding>();

		private static int GetNextPortalIndex() => Interlocked.Increment(ref CursorPortalIndex);

		public PostgreSqlQuery(string name, DbSession session, string queryText, QueryParameters parameters)
			: base(name, session)
		{
			Parameters = parameters ?? EmptyQueryParameters;

			QueryText = InlineMacroParameters(queryText, Parameters);

			_parser = new PostgreSqlExecStatementParser(QueryText);
			if (_parser.IsExecStatement)
			{
				foreach (var binding in _parser.Bindings.Values.Where(x => x.IsQueryParameterBinding))
				{
					// A binding to :pcr: receives the cursor portal name instead of a query
					// parameter value.
					if (binding.Expression.EqualsIgnoreCase(CursorParameterName))
						_cursorBinding = binding;
					else
					{
						// Every other colon binding must name an existing query parameter, checked
						// once here so later lookups by Expression cannot fail.
						if (!Parameters.TryGetValue(binding.Expression, out QueryParameter param))
						{
							throw new KeyNotFoundException("There is no parameter " + binding.Expression + " in the parameter list");
						}
						if (param.Direction != ParameterDirection.Input)
							_outputBindings.Add(binding);
					}
				}
			}
			else
			{
				// Plain SQL has no result columns to copy outputs from, so any non-input parameter
				// is rejected.
				if (Parameters.Any(x => x.Direction != ParameterDirection.Input))
					throw new ArgumentException("Output parameters are not supported in plain sql mode, use exec syntax instead");
			}
		}

		protected override async Task ExecuteCommandNonQueryAsync(DbCommand cmd, bool async, CancellationToken cancellationToken)
		{
			try
			{
				// A reader is needed even with no rows wanted, to skip the prepended result sets
				// and, in exec mode, read output values from the first row.
				if (_parser.IsExecStatement || _prependQueryFetchCount > 0)
				{
					// When cursors are used the original query must be executed by 'query portal':
					// https://www.postgresql.org/docs/9.6/static/plpgsql-cursors.html#PLPGSQL-CURSOR-USING
					var reader = async? await cmd.ExecuteReaderAsync(cancellationToken) : cmd.ExecuteReader();
					using (reader)
					{
						SkipPrependQueryResults(reader);
						if (_parser.IsExecStatement)
							CopyOutputParameters(reader);
					}
				}
				else
				{
					if (async)
						await cmd.ExecuteNonQueryAsync(cancellationToken);
					else
						cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex) when (ex is NpgsqlException && DbSession.DbTransaction != null)
			{
				// Only Npgsql errors raised while a session transaction is open reach here; the
				// transaction is rolled back before the error is rethrown.
				DbSession.InternalRollbackTransaction();
				throw;
			}
		}

		protected override async Task<IDataReader> ExecuteCommandReaderAsync(DbCommand cmd, bool async, CancellationToken cancellationToken)
		{
			try
			{
				var reader = async? await cmd.ExecuteReaderAsync(cancellationToken) : cmd.ExecuteReader();

				try
				{
					SkipPrependQueryResults(reader);
					if (_parser.IsExecStatement)
					{
						CopyOutputParameters(reader);
						// The second result set comes from the "fetch all in" part, which is only
						// emitted when a cursor is bound; without it NextResult returns false and
						// the exception is thrown.
						if (!reader.NextResult())
							throw new InvalidOperationException();
					}

					return reader;
				}
				catch
				{
					// On success the caller owns and disposes the reader; on any failure here it
					// is disposed before rethrowing.
					reader.Dispose();
					throw;
				}
			}
			catch (Exception ex) when (ex is NpgsqlException && DbSession.DbTransaction != null)
			{
				DbSession.InternalRollbackTransaction();
				throw;
			}
		}

		protected override void FinishCommandExecute(DbCommand cmd)
		{
			// Reports the context as initialised only when CreateCommand actually prepended the
			// initialisation query.
			if (_needInitializeContext)
				DbSession.ContextInitialized();
		}

		protected void SkipPrependQueryResults(DbDataReader r)
		{
			for (int i = 0; i < _prependQueryFetchCount; i++)
			{
				// Each prepended result set is read to its end and then the reader moves to the
				// next one.
				while (r.Read())
				{
				}
				r.NextResult();
			}
		}

		private void CopyOutputParameters(IDataReader reader)
		{
			// Called after the prepended result sets are skipped, so the row read here belongs to
			// the function result.
			if (!reader.Read())
				throw new InvalidOperationException("Query doesn't return any row, output parameters expected");

			foreach (var binding in _outputBindings)
			{
				// Output columns are looked up by the function parameter name and the value is
				// stored under the query parameter name; DBNull becomes null.
				var ordinal = reader.GetOrdinal(binding.ParameterName);
				var value = reader.GetValue(ordinal);
				Parameters[binding.Expression].Value = value != DBNull.Value ? value : null;
			}
		}

		protected override DbCommand CreateCommand()
		{
			var command = new NpgsqlCommand
			{
				Connection = (NpgsqlConnection) DbSession.DbConnection,
				CommandTimeout = CommandTimeout
			};

			string prependText;
			// Also sets _prependQueryFetchCount, which the execute methods rely on, so a command
			// must be created before it runs.
			_needInitializeContext = DbSession.TryGetContextInitializationQuery(out prependText, out _prependQueryFetchCount);

			// prependText may be null; string concatenation treats it as empty.
			var cmdText = prependText;

			// Both branches add one NpgsqlParameter for each query parameter name the text refers
			// to, and report false for unknown names.
			cmdText += _parser.IsExecStatement? BuildExecStatementCommandText(name =>
				{
					QueryParameter p;
					if (Parameters.TryGetValue(name, out p))
					{
						command.Parameters.Add(CreateParameter(p));
						return true;
					}
					return false;
				}):
				ReplaceParameterPlaceholders(QueryText, ParameterPrefix, name =>
				{
					QueryParameter p;
					if (Parameters.TryGetValue(name, out p))
					{
						command.Parameters.Add(CreateParameter(p));
						return true;
					}
					return false;
				});

			command.CommandText = cmdText;

			return command;
		}

		private static NpgsqlParameter CreateParameter(QueryParameter p)
		{
			// Output parameters never reach here: exec mode leaves them out of the call and plain
			// mode rejects them in the constructor.
			if (p.Direction != ParameterDirection.Input)
				throw new NotSupportedException();

			// Boolean values are passed as a single byte: 1 or 0.
			var param = new NpgsqlParameter(ParameterPrefix + p.ParameterName, p.DbType)
			{
				Value = p.Value ?? DBNull.Value
			};
			if (p.DbType == DbType.Boolean)
			{
				param.DbType = DbType.Byte;
				param.Value = p.Value != null && !(p.Value is DBNull)
					? Convert.ToBoolean(p.Value) ? 1 : 0
 					: (object)DBNull.Value;
				return param;
			}

			return param;
		}

		/// <summary>
		/// Reformats given Exec statement as "SELECT * FROM f(...);FETCH ALL IN portal" when cursor is used or "SELECT * FROM f(...)" otherwise.
		/// </summary>
		private string BuildExecStatementCommandText(Func<string, bool> createParameter)
		{
			// A new portal name is taken on each build, even when no cursor is bound.
			string portalName = CursorPortalName + GetNextPortalIndex();

			var sb = new StringBuilder()
				.Append("select * from ")
				.Append(_parser.FunctionName)
				.Append('(');

			var first = true;
			foreach (var binding in _parser.Bindings.Values)
			{
				// Output bindings are left out of the call; their values come back as result
				// columns.
				if (binding != _cursorBinding &&
					binding.IsQueryParameterBinding &&
					Parameters[binding.Expression].Direction != ParameterDirection.Input)
					continue;

				if (!first)
					sb.Append(", ");
				first = false;

				sb.Append(binding.ParameterName).Append("=>");

				if (binding.IsQueryParameterBinding)
				{
					if (binding == _cursorBinding)
					{
						// The cursor argument is the portal name as a string literal. Example: a
						// => :x:, c => :pcr:, n => 5 gives select * from f(a=>@x, c=>'cr7', n=>5);
						// then fetch all in cr7;.
						sb.Append('\'').Append(portalName).Append('\'');
					}
					else
					{
						sb.Append(ParameterPrefix).Append(binding.Expression);
						createParameter(binding.Expression);
					}
				}
				else
					sb.Append(binding.Expression);
			}

			sb.AppendLine(");");

			if (_cursorBinding != null)
				sb.Append("fetch all in ").Append(portalName).Append(';');

			return sb.ToString();
		}
	}
}

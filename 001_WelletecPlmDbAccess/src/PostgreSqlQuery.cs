/*
 * Runs a query against PostgreSQL through Npgsql. The constructor inlines macro parameters and
 * parses the text; an exec statement becomes `select * from func(name=>value, ...)`, with input
 * parameters sent as Npgsql parameters, output parameters read back from the first result row, and
 * a binding to `pcr` replaced by a generated portal name followed by `fetch all in` that portal.
 * CreateCommand may put the session's context-initialization query in front and stores how many
 * result sets it yields; the execute methods skip those sets, so CreateCommand must run first. An
 * NpgsqlException inside a transaction rolls the transaction back before it is rethrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading;
using Welletec.Plm.Common.Extensions;
using Npgsql;

namespace Welletec.Plm.DbAccess
{
	internal class PostgreSqlQuery : DbQuery
	{
		public override string QueryText { get; }

		public override QueryParameters Parameters { get; }

		private const string ParameterPrefix = "@";

		private bool _needInitializeContext;
		private int _prependQueryFetchCount;
		private readonly PostgreSqlExecStatementParser _parser;
		private readonly PostgreSqlExecStatementBinding _cursorBinding;

		private const string CursorPortalName = "cr";
		/// <summary>
		/// Shared by all instances; Interlocked gives every command built in the process its own
		/// portal name, such as cr1, then cr2.
		/// </summary>
		private static int CursorPortalIndex;
		private const string CursorParameterName = "pcr";

		private static int GetNextPortalIndex()
		{
			return Interlocked.Increment(ref CursorPortalIndex);
		}

		private readonly System.Collections.Generic.List<PostgreSqlExecStatementBinding> _outputBindings = new System.Collections.Generic.List<PostgreSqlExecStatementBinding>();

		public PostgreSqlQuery(string name, DbSession session, string queryText, QueryParameters parameters) : base(name, session)
		{
			Parameters = parameters ?? EmptyQueryParameters;
			QueryText = InlineMacroParameters(queryText, Parameters);

			_parser = new PostgreSqlExecStatementParser(QueryText);

			if (_parser.IsExecStatement)
			{
				foreach (var binding in _parser.Bindings.Values.Where(x => x.IsQueryParameterBinding))
				{
					// The cursor binding is matched case-insensitively and never looked up in
					// Parameters, so it need not be declared there.
					if (binding.Expression.EqualsIgnoreCase(CursorParameterName))
					{
						_cursorBinding = binding;
						continue;
					}

					// Every other `:name:` binding must exist in Parameters, or construction
					// fails.
					if (!Parameters.TryGetValue(binding.Expression, out var queryParameter))
					{
						throw new System.Collections.Generic.KeyNotFoundException($"There is no parameter {binding.Expression} in the parameter list");
					}

					// Non-input parameters are left out of the call and filled from result columns
					// named after the function parameter.
					if (queryParameter.Direction != ParameterDirection.Input)
					{
						_outputBindings.Add(binding);
					}
				}
			}
			else if (Parameters.Any(x => x.Direction != ParameterDirection.Input))
			{
				throw new System.ArgumentException("Output parameters are not supported in plain sql mode, use exec syntax instead");
			}
		}

		protected override async System.Threading.Tasks.Task ExecuteCommandNonQueryAsync(DbCommand cmd, bool async, System.Threading.CancellationToken cancellationToken)
		{
			try
			{
				// A reader is needed whenever prepended result sets must be skipped or output
				// parameters copied.
				if (_parser.IsExecStatement || _prependQueryFetchCount > 0)
				{
					using DbDataReader reader = async ? await cmd.ExecuteReaderAsync(cancellationToken) : cmd.ExecuteReader();
					SkipPrependQueryResults(reader);

					if (_parser.IsExecStatement)
					{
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
				DbSession.InternalRollbackTransaction();
				throw;
			}
		}

		protected override async System.Threading.Tasks.Task<IDataReader> ExecuteCommandReaderAsync(DbCommand cmd, bool async, System.Threading.CancellationToken cancellationToken)
		{
			try
			{
				DbDataReader r = async ? await cmd.ExecuteReaderAsync(cancellationToken) : cmd.ExecuteReader();
				try
				{
					SkipPrependQueryResults(r);

					if (_parser.IsExecStatement)
					{
						CopyOutputParameters(r);

						// Callers reading rows from an exec statement get the result set after the
						// output row, such as the cursor fetch; without one this throws.
						if (!r.NextResult())
						{
							throw new InvalidOperationException("");
						}
					}

					return r;
				}
				catch
				{
					r.Dispose();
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
			if (_needInitializeContext)
			{
				DbSession.ContextInitialized();
			}
		}

		/// <summary>
		/// Each prepended result set is drained of rows before moving to the next one.
		/// </summary>
		protected void SkipPrependQueryResults(DbDataReader r)
		{
			for (int i = 0; i < _prependQueryFetchCount; i++)
			{
				while (r.Read()) {}
				r.NextResult();
			}
		}

		private void CopyOutputParameters(IDataReader reader)
		{
			// Only the first row is read; DBNull becomes null in the parameter value.
			if (!reader.Read())
			{
				throw new InvalidOperationException("Query doesn't return any row, output parameters expected");
			}

			foreach (var binding in _outputBindings)
			{
				int index = reader.GetOrdinal(binding.ParameterName);
				object value = reader.GetValue(index);

				Parameters[binding.Expression].Value = value == DBNull.Value ? null : value;
			}
		}

		protected override DbCommand CreateCommand()
		{
			NpgsqlCommand command = new NpgsqlCommand
			{
				Connection = (NpgsqlConnection)DbSession.DbConnection,
				CommandTimeout = CommandTimeout,
			};

			// Concatenating a null query text with a string yields just that string in C#, so no
			// initialization text adds nothing.
			_needInitializeContext = DbSession.TryGetContextInitializationQuery(out string initializeContextQuery, out _prependQueryFetchCount);

			string commandText = initializeContextQuery;

			commandText += _parser.IsExecStatement ? BuildExecStatementCommandText(p =>
			{
				if (Parameters.TryGetValue(p, out var param))
				{
					command.Parameters.Add(CreateParameter(param));
					return true;
				}

				return false;
			}) : ReplaceParameterPlaceholders(QueryText, ParameterPrefix, p =>
			{
				if (Parameters.TryGetValue(p, out var param))
				{
					command.Parameters.Add(CreateParameter(param));
					return true;
				}

				return false;
			});

			command.CommandText = commandText;
			return command;
		}

		private static NpgsqlParameter CreateParameter(QueryParameter p)
		{
			// Output parameters never become Npgsql parameters; they come back as columns instead.
			if (p.Direction != ParameterDirection.Input) throw new NotSupportedException();

			var parameter = new NpgsqlParameter(ParameterPrefix + p.ParameterName, p.DbType) { Value = p.Value ?? DBNull.Value };
			if (p.DbType == DbType.Boolean)
			{
				// Хотя драйвер Postgres поддерживает передачу значений, имеющих тип CLR bool, напрямую, все же выбран
				// такой путь из-за того, что пользовательские представления содержат условия, чувствительные к типам,
				// из-за этого ман-п-квери и некоторые запросы работают только с типами CLR и не приводятся к типам БД
				parameter.DbType = DbType.Byte;
				// Booleans go as byte 1 or 0, e.g. true gives 1; null and DBNull stay DBNull.
				parameter.Value = p.Value == null || p.Value is DBNull ? DBNull.Value : (object)(Convert.ToBoolean(p.Value) ? 1 : 0);
			}

			return parameter;
		}

		private string BuildExecStatementCommandText(Func<string, bool> createParameter)
		{
			string portalName = CursorPortalName + GetNextPortalIndex();

			StringBuilder sb = new StringBuilder()
				.Append("select * from ")
				.Append(_parser.FunctionName)
				.Append('(');

			bool first = true;

			foreach (var binding in _parser.Bindings.Values)
			{
				// Cursor and literal bindings are tested first, so the Parameters indexer is only
				// reached for declared names. For `exec f(a => :x:, b => 5, c => :pcr:);` with
				// input x this builds `select * from f(a=>@x, b=>5, c=>'cr7');` then `fetch all in
				// cr7;`.
				if (binding == _cursorBinding ||
				    !binding.IsQueryParameterBinding ||
				    Parameters[binding.Expression].Direction == ParameterDirection.Input)
				{
					if (!first)
					{
						sb.Append(", ");
					}

					first = false;

					sb.Append(binding.ParameterName).Append("=>");
					if (binding.IsQueryParameterBinding)
					{
						if (binding == _cursorBinding)
						{
							sb.Append('\'').Append(portalName).Append('\'');
						}
						else
						{
							sb.Append(ParameterPrefix).Append(binding.Expression);
							createParameter(binding.Expression);
						}
					}
					else
					{
						sb.Append(binding.Expression);
					}
				}
			}

			// The line break separates the call from the fetch that may follow.
			sb.AppendLine(");");

			if (_cursorBinding != null)
			{
				sb.Append("fetch all in ").Append(portalName).Append(';');
			}

			return sb.ToString();
		}
	}
}

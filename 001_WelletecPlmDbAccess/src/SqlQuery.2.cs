/*
 * Builds and runs a SQL Server command for a named query, replacing @-prefixed placeholders with
 * SqlParameters taken from the query's parameter set. CreateCommand puts the session's context
 * initialization text in front of the query when the session supplies one, and records this in
 * _needInitializeContext. FinishCommandExecute, which runs after execution, then reports the
 * context as initialized and copies output values back into the QueryParameter objects.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Welletec.Plm.DbAccess
{
    internal class SqlQuery : DbQuery
    {
        private const string ParameterPrefix = "@";

        private bool _needInitializeContext;

        public override string QueryText { get; }

        public override QueryParameters Parameters { get; }

        public SqlQuery(string name, DbSession session, string queryText, QueryParameters parameters)
            : base(name, session)
        {
            // A null parameter set is replaced, so later lookups and the output loop need no null
            // checks.
            this.Parameters = parameters ?? EmptyQueryParameters;
            this.QueryText = InlineMacroParameters(queryText, this.Parameters);
        }

        protected override DbCommand CreateCommand()
        {
            SqlCommand command = new SqlCommand()
            {
                Connection = (SqlConnection)this.DbSession.DbConnection,
                Transaction = (SqlTransaction)this.DbSession.DbTransaction,
                CommandTimeout = this.CommandTimeout
            };
            _needInitializeContext = this.DbSession.TryGetContextInitializationQuery(out string initContextQuery, out int initializationId);
            command.CommandText = initContextQuery + ReplaceParameterPlaceholders(this.QueryText, ParameterPrefix, name =>
            {
                // Each placeholder whose name is in the parameter set gets a matching SqlParameter
                // on the command; names that are not found report false to the placeholder
                // replacement.
                if (this.Parameters.TryGetValue(name, out QueryParameter parameter))
                {
                    command.Parameters.Add(CreateParameter(parameter));
                    return true;
                }

                return false;
            });

            return command;

        }

        private static SqlParameter CreateParameter(QueryParameter p)
        {
            var parameter = new SqlParameter
            {
                ParameterName = ParameterPrefix + p.ParameterName,
                Direction = p.Direction
            };

            if (p.TableTypeName != null)
            {
                // Table-valued parameters use Structured together with the table type name instead
                // of a DbType.
                parameter.SqlDbType = SqlDbType.Structured;
                parameter.TypeName = p.TableTypeName;
            }
            else
            {
                parameter.DbType = p.DbType;
            }
            
            if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
            {
                // A size of -1 means maximum length, so string or binary output values are not
                // truncated to a default size.
                if (p.DbType == DbType.String || p.DbType == DbType.Binary) parameter.Size = -1;
            }
            parameter.Value = p.Value ?? DBNull.Value;

            return parameter;
        }

        protected override void FinishCommandExecute(DbCommand command)
        {
            if (_needInitializeContext)
                this.DbSession.ContextInitialized();
            foreach (var parameter in Parameters.Where(x => x.Direction != ParameterDirection.Input))
            {
                var value = command.Parameters[ParameterPrefix + parameter.ParameterName].Value;
                // DBNull from the provider becomes null again, the reverse of the null-to-DBNull
                // mapping applied on input.
                parameter.Value = value is DBNull ? null : value;
            }
        }
    }
}

/*
 * Builds and runs a SQL Server command for one query. CreateCommand prefixes any pending session
 * initialization text, swaps @-placeholders for SqlParameters, and records whether initialization
 * was included. FinishCommandExecute then marks the session initialized and copies output values
 * back into the query's parameters. The _needInitializeContext flag links the two, so
 * FinishCommandExecute must follow the CreateCommand that set it.
 */
#nullable enable
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Data.SqlClient;

namespace Welletec.Plm.DbAccess;

internal class SqlQuery : DbQuery
{
    private const string ParameterPrefix = "@";

    private Boolean _needInitializeContext;

    public override string QueryText { get; }
    public override QueryParameters Parameters { get; }

    public SqlQuery(String name, DbSession session, String queryText, QueryParameters? parameters) : base(name, session)
    {
        // A null parameter set becomes the empty set, so later lookups and the output loop need no
        // null checks.
        Parameters = parameters ?? EmptyQueryParameters;
        QueryText = InlineMacroParameters(queryText, Parameters);
    }

    protected override DbCommand CreateCommand()
    {
        var command = new SqlCommand
        {
            Connection = (SqlConnection)DbSession.DbConnection,
            Transaction = (SqlTransaction)DbSession.DbTransaction,
            CommandTimeout = CommandTimeout,
        };

        // DbSession initialization query
        _needInitializeContext = DbSession.TryGetContextInitializationQuery(out var initializationQueryText, out _);

        // String concatenation treats a null initialization text as empty. Only placeholders whose
        // name matches a query parameter get a SqlParameter on the command, and the callback
        // reports each match back to the replacer.
        command.CommandText = initializationQueryText +
            ReplaceParameterPlaceholders(QueryText,
                ParameterPrefix,
                (name) =>
                {
                    if (Parameters.TryGetValue(name, out var parameter))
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
        // For example, a parameter named Total becomes @Total, the same name FinishCommandExecute
        // looks up.
        var parameter = new SqlParameter
        {
            ParameterName = ParameterPrefix + p.ParameterName,
            Direction = p.Direction,
        };

        // A table type name makes this a table-valued parameter, so the DbType is not applied.
        if (p.TableTypeName != null)
        {
            parameter.SqlDbType = SqlDbType.Structured;
            parameter.TypeName = p.TableTypeName;
        }
        else
        {
            parameter.DbType = p.DbType;
        }

        // SqlClient workaround: -1 means corresponds to plain nvarchar(max)
        if ((p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput) && ((p.DbType == DbType.String) || (p.DbType == DbType.Binary)))
        {
            // Output strings and binaries get the unlimited size, so a returned value is not
            // sized from (and cut to) the input value.
            parameter.Size = -1;
        }

        // A null value is sent as DBNull.Value, the database NULL.
        parameter.Value = p.Value ?? DBNull.Value;

        return parameter;
    }

    protected override void FinishCommandExecute(DbCommand command)
    {
        if (_needInitializeContext)
        {
            DbSession.ContextInitialized();
        }

        // update Output and InputOutput parameters' values
        var outputParameters = Parameters.Where(x => x.Direction != ParameterDirection.Input);

        // Covers every non-Input direction. Each such parameter must have been added in
        // CreateCommand, because SqlParameterCollection's name indexer throws for unknown names.
        // DBNull comes back as null.
        foreach (var parameter in outputParameters)
        {
            var value = command.Parameters[ParameterPrefix + parameter.ParameterName].Value;
            parameter.Value = value is DBNull ? null : value;
        }
    }
}

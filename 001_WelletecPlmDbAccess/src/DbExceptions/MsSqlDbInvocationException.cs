/*
 * Formats SQL Server failures for rendering. When the wrapped exception is a SqlException, its
 * connection id and each SqlError's fields are written through the base class's member and
 * sequence helpers. Each value is paired with a test for an empty value.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.SqlClient;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.DbAccess.DbExceptions;

public class MsSqlDbInvocationException : DbInvocationException
{
    public MsSqlDbInvocationException(System.Exception exception) : base(exception.Message, exception)
    {}

    protected override void RenderException(IndentedTextWriter writer)
    {
        // Any other inner exception type writes no extra members here.
        if (InnerException is not SqlException innerException)
        {
            return;
        }

        // Guid.Empty counts as no connection id.
        RenderMember(writer, innerException.ClientConnectionId, nameof(SqlException.ClientConnectionId), v => v == System.Guid.Empty);
        // Errors is a non-generic collection, so Cast<SqlError> gives the typed sequence that
        // RenderErrors walks one error at a time.
        RenderMember(writer, innerException.Errors.Cast<SqlError>(), nameof(SqlException.Errors), EnumerableExtensions.IsNullOrEmpty, RenderErrors);
    }

    private void RenderErrors(IndentedTextWriter writer, IEnumerable<SqlError> errors)
    {
        RenderSequence(writer, errors, RenderError);
    }

    private void RenderError(IndentedTextWriter writer, SqlError error)
    {
        RenderMember(writer, error.Class, nameof(error.Class));
        RenderMember(writer, error.LineNumber, nameof(error.LineNumber));
        RenderMember(writer, error.Message, nameof(error.Message), string.IsNullOrWhiteSpace, RenderMultilineParameterValueText);
        RenderMember(writer, error.Number, nameof(error.Number));
        RenderMember(writer, error.Procedure, nameof(error.Procedure), string.IsNullOrWhiteSpace);
        RenderMember(writer, error.Server, nameof(error.Server), string.IsNullOrWhiteSpace);
        RenderMember(writer, error.Source, nameof(error.Source), string.IsNullOrWhiteSpace);
        RenderMember(writer, error.State, nameof(error.State));
    }
}

/*
 * Wraps an exception from the SQL Server client and renders the details of its SqlException: the
 * connection id, then each SqlError's fields, through the base class's member and sequence
 * helpers. RenderException passes the error list to RenderErrors, which hands each error to
 * RenderError.
 */
using Welletec.Plm.Common.Extensions;
using Microsoft.Data.SqlClient;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.DbAccess.DbExceptions
{
    public class MsSqlDbInvocationException : DbInvocationException
    {
        public MsSqlDbInvocationException(Exception exception)
            : base(exception.Message, exception)
        {
        }

        protected override void RenderException(IndentedTextWriter writer)
        {
            // Only a SqlException inner exception carries these fields; any other inner exception
            // adds nothing here.
            if (!(InnerException is SqlException ex)) return;

            RenderMember(writer, ex.ClientConnectionId, nameof(SqlException.ClientConnectionId), value => value == Guid.Empty);
            // The error collection is cast to SqlError so it can be rendered as a sequence; the
            // predicate flags a null or empty collection, as Guid.Empty is flagged for the
            // connection id above.
            RenderMember(writer, ex.Errors.Cast<SqlError>(), nameof(SqlException.Errors), enumerable => enumerable.IsNullOrEmpty(), RenderErrors);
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
}

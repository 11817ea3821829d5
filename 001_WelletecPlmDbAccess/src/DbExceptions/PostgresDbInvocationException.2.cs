/*
 * Wraps an exception raised through Npgsql so that, for a PostgresException, the server's
 * diagnostic fields appear in both the exception message and the rendered details. The constructor
 * builds the message once with GetExceptionMessage, and RenderException writes the fields
 * separately through the base class helpers. AppendIf adds a labelled line only for text that is
 * not blank.
 */
using Npgsql;
using System;
using System.CodeDom.Compiler;
using System.Text;

namespace Welletec.Plm.DbAccess.DbExceptions
{
    public class PostgresDbInvocationException : DbInvocationException
    {
        public PostgresDbInvocationException(Exception exception)
            : base(GetExceptionMessage(exception), exception)
        {

        }

        protected override void RenderException(IndentedTextWriter writer)
        {
            // Other inner exceptions keep only the message the constructor set.
            if (!(InnerException is PostgresException ex)) return;

            RenderMember(writer, ex.Severity, nameof(ex.Severity), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.SqlState, nameof(ex.SqlState), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.MessageText, nameof(ex.MessageText), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.Detail, nameof(ex.Detail), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.Hint, nameof(ex.Hint), string.IsNullOrWhiteSpace);
            // A position of zero or less is flagged as empty, in line with the zero check used
            // when the message is built.
            RenderMember(writer, ex.Position, nameof(ex.Position), value => value <= 0);
            RenderMember(writer, ex.InternalPosition, nameof(ex.InternalPosition), value => value <= 0);
            RenderMember(writer, ex.InternalQuery, nameof(ex.InternalQuery), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.Where, nameof(ex.Where), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.SchemaName, nameof(ex.SchemaName), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.TableName, nameof(ex.TableName), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.ColumnName, nameof(ex.ColumnName), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.DataTypeName, nameof(ex.DataTypeName), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.ConstraintName, nameof(ex.ConstraintName), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.File, nameof(ex.File), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.Line, nameof(ex.Line), string.IsNullOrWhiteSpace);
            RenderMember(writer, ex.Routine, nameof(ex.Routine), string.IsNullOrWhiteSpace);
        }

        private static string GetExceptionMessage(Exception e)
        {
            if (e is PostgresException ex)
            {
                // P0001 is the SQLSTATE of a PL/pgSQL RAISE EXCEPTION, so the user-written text is
                // returned on its own, without diagnostic lines.
                if (ex.SqlState == "P0001") return ex.MessageText;

                // For a unique violation that has Detail and ConstraintName set, the result is the
                // Message line followed by "SqlState: 23505", "Detail: ..." and "ConstraintName:
                // ...", with blank fields skipped.
                var sb = new StringBuilder();
                sb.AppendLine(ex.Message);
                AppendIf(sb, "SqlState", ex.SqlState);
                AppendIf(sb, "Detail", ex.Detail);
                AppendIf(sb, "Hint", ex.Hint);
                if (ex.Position != 0) AppendIf(sb, "Position", ex.Position.ToString());
                // InternalPosition only has meaning relative to InternalQuery, so it is appended
                // only when that query was written.
                if (AppendIf(sb, "InternalQuery", ex.InternalQuery)) AppendIf(sb, nameof(ex.InternalPosition), ex.InternalPosition.ToString());
                AppendIf(sb, "Where", ex.Where);
                AppendIf(sb, "SchemaName", ex.SchemaName);
                AppendIf(sb, "TableName", ex.TableName);
                AppendIf(sb, "ColumnName", ex.ColumnName);
                AppendIf(sb, "DataTypeName", ex.DataTypeName);
                AppendIf(sb, "ConstraintName", ex.ConstraintName);
                return sb.ToString();
            }

            return e.Message;
        }

        /// <summary>
        /// Returns whether a line was written, so callers can add dependent fields; a null, empty
        /// or whitespace value writes nothing.
        /// </summary>
        internal static bool AppendIf(StringBuilder sb, string name, string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return false;

            sb.Append(name).Append(": ").AppendLine(value);
            return true;
        }
    }
}

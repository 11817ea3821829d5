/*
 * Wraps a database failure as an invocation exception whose message is built up front from a
 * PostgresException's fields, and whose rendering writes those fields one by one.
 * GetExceptionMessage runs before the base constructor. It turns a PL/pgSQL-raised error into its
 * bare message text and any other server error into a multi-line summary, while non-Postgres
 * exceptions keep their own message. AppendToStringBuilder is the shared line writer that the
 * summary relies on.
 */
using System.CodeDom.Compiler;
using Npgsql;

namespace Welletec.Plm.DbAccess.DbExceptions;

public class PostgresDbInvocationException : DbInvocationException
{
    public PostgresDbInvocationException(System.Exception exception) : base(GetExceptionMessage(exception), exception)
    {}

    protected override void RenderException(IndentedTextWriter writer)
    {
        // Only a server-side PostgresException carries these fields; other inner exceptions add no
        // members here.
        if (InnerException is not PostgresException innerException)
        {
            return;
        }

        RenderMember(writer, innerException.Severity, nameof(PostgresException.Severity), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.SqlState, nameof(PostgresException.SqlState), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.MessageText, nameof(PostgresException.MessageText), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.Detail, nameof(PostgresException.Detail), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.Hint, nameof(PostgresException.Hint), string.IsNullOrWhiteSpace);
        // PostgreSQL reports positions as 1-based character offsets into the query, so values of
        // zero or below are treated as absent.
        RenderMember(writer, innerException.Position, nameof(PostgresException.Position), value => value <= 0);
        RenderMember(writer, innerException.InternalPosition, nameof(PostgresException.InternalPosition), value => value <= 0);
        RenderMember(writer, innerException.InternalQuery, nameof(PostgresException.InternalQuery), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.Where, nameof(PostgresException.Where), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.SchemaName, nameof(PostgresException.SchemaName), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.TableName, nameof(PostgresException.TableName), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.ColumnName, nameof(PostgresException.ColumnName), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.DataTypeName, nameof(PostgresException.DataTypeName), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.ConstraintName, nameof(PostgresException.ConstraintName), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.File, nameof(PostgresException.File), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.Line, nameof(PostgresException.Line), string.IsNullOrWhiteSpace);
        RenderMember(writer, innerException.Routine, nameof(PostgresException.Routine), string.IsNullOrWhiteSpace);
    }

    /// <summary>
    /// Chooses the exception message. For example, a server error with SqlState 42P01, Detail "Key
    /// exists" and no hint yields pe.Message followed by "SqlState: 42P01" and "Detail: Key exists"
    /// lines; the blank Hint and any later blank fields are skipped.
    /// </summary>
    private static string GetExceptionMessage(System.Exception e)
    {
        if (e is PostgresException pe)
        {
            switch (pe.SqlState)
            {
                // PL/pgSQL error
                case "P0001":
                    // P0001 is the default SQLSTATE of PL/pgSQL's RAISE EXCEPTION, so the text
                    // written in the function is returned alone.
                    return pe.MessageText;

                default:
                    {
                        var sb = new System.Text.StringBuilder();

                        sb.AppendLine(pe.Message);
                        AppendToStringBuilder(sb, nameof(pe.SqlState), pe.SqlState);
                        AppendToStringBuilder(sb, nameof(pe.Detail), pe.Detail);
                        AppendToStringBuilder(sb, nameof(pe.Hint), pe.Hint);
                        if (pe.Position != 0)
                        {
                            AppendToStringBuilder(sb, nameof(pe.Position), pe.Position.ToString());
                        }
                        // InternalPosition points into InternalQuery, so it is added only when
                        // that query text was non-blank and got appended.
                        if (AppendToStringBuilder(sb, nameof(pe.InternalQuery), pe.InternalQuery))
                        {
                            AppendToStringBuilder(sb, nameof(pe.InternalPosition), pe.InternalPosition.ToString());
                        }
                        AppendToStringBuilder(sb, nameof(pe.Where), pe.Where);
                        AppendToStringBuilder(sb, nameof(pe.SchemaName), pe.SchemaName);
                        AppendToStringBuilder(sb, nameof(pe.TableName), pe.TableName);
                        AppendToStringBuilder(sb, nameof(pe.ColumnName), pe.ColumnName);
                        AppendToStringBuilder(sb, nameof(pe.DataTypeName), pe.DataTypeName);
                        AppendToStringBuilder(sb, nameof(pe.ConstraintName), pe.ConstraintName);

                        return sb.ToString();
                    }
            }
        }

        return e.Message;
    }

    /// <summary>
    /// Appends one "Name: value" line and reports whether it did. For example, ("Hint", "add an
    /// index") appends "Hint: add an index" plus a newline and returns true, while a null, empty or
    /// whitespace value appends nothing and returns false.
    /// </summary>
    internal static bool AppendToStringBuilder(System.Text.StringBuilder sb, string name, string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        sb.Append(name).Append(": ").AppendLine(value);
        return true;
    }
}

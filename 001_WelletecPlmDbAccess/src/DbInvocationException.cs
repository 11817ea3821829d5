/*
 * Abstract base for SQL call failures. Subclasses describe the script and its parameters in
 * RenderException using the protected helpers, which write labelled members, indented multi-line
 * text and numbered sequences. DetailedMessage joins the plain message with that rendering and is
 * built on first access and cached.
 */
using System.CodeDom.Compiler;
using System.Data.Common;
using System.Text;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.DbAccess;

/// <summary> Ошибка вызова SQL-скрипта. </summary>
/// <remarks> Содержит информацию о SQL-скрипте и параметрах его вызова. </remarks>
public abstract class DbInvocationException : Exception
{
    protected const string PlaceholderForNoData = "<нет_данных>";
    private string? _detailedMessage = null;
    /// <summary>
    /// Built once on first access; later reads return the cached text, even if rendering would now
    /// give something else.
    /// </summary>
    public string DetailedMessage => _detailedMessage ?? (_detailedMessage = BuildDetailedMessage());

    public DbInvocationException(string message)
        : base(message)
    {
    }

    public DbInvocationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    private string BuildDetailedMessage()
    {
        // The message becomes the first line, and the writer appends the rendered details to the
        // same StringBuilder through the StringWriter.
        var sb = new StringBuilder(Message).AppendLine();
        using (var sw = new StringWriter(sb))
        using (var writer = new IndentedTextWriter(sw))
        {
            RenderException(writer);
        }

        return sb.ToString();
    }

    protected abstract void RenderException(IndentedTextWriter writer);

    protected static void RenderMember<T>(IndentedTextWriter writer, T memberValue, string memberName, Predicate<T>? memberValuePlaceholderUseCondition = null, Action<IndentedTextWriter, T>? customMemberValueRenderer = null)
    {
        writer.Write("{0}:", memberName);
        // The comparison with true treats a missing predicate, which yields null, as "do not use
        // the placeholder".
        if (memberValuePlaceholderUseCondition?.Invoke(memberValue) == true)
        {
            writer.WriteLine(" {0}", PlaceholderForNoData);
            return;
        }

        if (customMemberValueRenderer is null)
        {
            writer.WriteLine(" {0}", memberValue!.ToString());
            return;
        }

        // A custom renderer writes everything after "name:", including its own line ends.
        customMemberValueRenderer(writer, memberValue!);
    }

    protected static void RenderMultilineParameterValueText(IndentedTextWriter writer, string text)
    {
        writer.WriteLine();
        writer.Indent++;
        foreach (var line in text.EnumerateLines())
        {
            writer.WriteLine(line);
        }

        writer.Indent--;
    }

    protected static void RenderSequence<T>(IndentedTextWriter writer, IEnumerable<T> sequence, Action<IndentedTextWriter, T> elementRenderer)
    {
        // Two items render as a blank line and "#0:", then a blank line and "#1:", each item's
        // body one indent level deeper than its index label.
        writer.Indent++;
        var i = 0;
        foreach (var item in sequence)
        {
            writer.WriteLine();
            writer.WriteLine($"#{i}:");
            writer.Indent++;
            elementRenderer(writer, item);
            writer.Indent--;
            i++;
        }

        writer.Indent--;
    }
}

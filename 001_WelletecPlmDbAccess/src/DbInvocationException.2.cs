/*
 * Defines database exceptions: DbNotConnectedException carries a fixed message, and
 * DbInvocationException is the base for failures that can describe themselves in detail. Its
 * DetailedMessage is Message followed by a newline, then whatever the subclass's RenderException
 * writes through an IndentedTextWriter. The protected helpers give subclasses one layout for named
 * members, multiline text and indexed sequences.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Welletec.Plm.Common.Extensions;

// ReSharper disable once CheckNamespace
namespace Welletec.Plm.DbAccess;

public class DbNotConnectedException : Exception
{
    public DbNotConnectedException() : base("Нет подключения к базе данных")
    {

    }
}

public abstract class DbInvocationException : Exception
{
    /// <summary>
    /// Written in place of a member's value when the caller's condition asks for it.
    /// </summary>
    protected const string PlaceholderForNoData = "<нет_данных>";

    private string _detailedMessage;

    /// <summary>
    /// Built on first access, then reused from the field.
    /// </summary>
    public string DetailedMessage => _detailedMessage ?? (_detailedMessage = BuildDetailedMessage());

    protected abstract void RenderException(IndentedTextWriter writer);

    public DbInvocationException(string message) : base(message) { }

    public DbInvocationException(string message, Exception innerException) : base(message, innerException) { }

    protected static void RenderMember<T>(IndentedTextWriter writer,
        T memberValue,
        string memberName,
        Predicate<T> memberValuePlaceholderUseCondition = null,
        Action<IndentedTextWriter, T> customMemberValueRenderer = null)
    {
        writer.Write($"{memberName}:");
        // With no condition, the value itself is rendered.
        var renderPlaceholderFor = memberValuePlaceholderUseCondition?.Invoke(memberValue) ?? false;
        if (renderPlaceholderFor)
            writer.WriteLine($" {PlaceholderForNoData}");
        else if (customMemberValueRenderer is null)
            writer.WriteLine($" {memberValue.ToString()}");
        else
            customMemberValueRenderer(writer, memberValue);
    }

    /// <summary>
    /// The text starts on the next line, indented one level deeper than the member name, one output
    /// line per input line.
    /// </summary>
    protected static void RenderMultilineParameterValueText(IndentedTextWriter writer, string text)
    {
        writer.WriteLine();
        writer.Indent++;
        foreach (var line in text.EnumerateLines())
            writer.WriteLine(line);
        writer.Indent--;
    }

    /// <summary>
    /// Each element is preceded by a blank line and an index header such as "#0:" or "#1:". Its
    /// body is two levels deeper than the caller's level.
    /// </summary>
    protected static void RenderSequence<T>(IndentedTextWriter writer, IEnumerable<T> sequence,
        Action<IndentedTextWriter, T> elementRenderer)
    {
        writer.Indent++;
        var index = 0;
        foreach (var element in sequence)
        {
            writer.WriteLine();
            writer.WriteLine($"#{index}:");
            writer.Indent++;
            elementRenderer(writer, element);
            writer.Indent--;
            index++;
        }
        writer.Indent--;
    }

    private string BuildDetailedMessage()
    {
        var messageBuilder = new StringBuilder(Message).AppendLine();
        // The StringWriter writes into messageBuilder itself, so the rendered text is appended
        // after Message.
        using (var stringWriter = new StringWriter(messageBuilder))
        using (var indentedTextWriter = new IndentedTextWriter(stringWriter))
            RenderException(indentedTextWriter);

        return messageBuilder.ToString();
    }
}

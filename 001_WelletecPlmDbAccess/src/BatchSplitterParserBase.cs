using Welletec.Plm.Common;

namespace Welletec.Plm.DbAccess;

/// <summary> Парсер текста из нескольких SQL-команд для <see cref="SqlBatchSplitter"/>. </summary>
internal class BatchSplitterParserBase : ParserBase
{
    /// <inheritdoc />
    public BatchSplitterParserBase(string buffer) : base(buffer)
    {
    }

    /// <summary> Проверка, что удалось прочитать SQL-комментарий в формате -- <EOF> </summary>
    public bool SkipLineComment()
    {
        if (!ParseStr("--", false))
        {
            return false;
        }

        // Consumes up to and including the line end. At the end of the buffer the loop stops once
        // ParseAny fails, and true is still returned.
        while (!ParseNewLine() && ParseAny())
        {
        }

        return true;
    }

    /// <summary> Проверка, что удалось прочитать SQL-литерал в формате "TEXT" </summary>
    public bool SkipDoubleQuotedLiteral()
    {
        if (!ParseStr("\"", false))
        {
            return false;
        }

        // The doubled quote is tried before the single one, so "" stays inside the literal instead
        // of closing it. An unterminated literal runs to the end of the buffer.
        while (ParseStr("\"\"", false) || !ParseStr("\"", false) && ParseAny())
        {
        }

        return true;
    }

    /// <summary> Проверка, что удалось прочитать SQL-литерал в формате 'TEXT' </summary>
    public bool SkipQuotedLiteral()
    {
        if (!ParseStr("'", false))
        {
            return false;
        }

        // Same rule for single quotes: '' is an escaped quote, not the end of the literal.
        while (ParseStr("''", false) || !ParseStr("'", false) && ParseAny())
        {
        }

        return true;
    }
}

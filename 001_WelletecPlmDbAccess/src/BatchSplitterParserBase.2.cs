/*
 * Skips an SQL line comment that starts with `--` and runs to the next newline or the end of
 * input, or a single- or double-quoted literal. Each Skip method returns false when its opening
 * token does not match.
 */
using Welletec.Plm.Common;

// ReSharper disable once CheckNamespace

internal class BatchSplitterParserBase : ParserBase
{
    public BatchSplitterParserBase(string buffer) : base(buffer) { }

    public bool SkipLineComment()
    {
        if (ParseStr(@"--"))
        {
            while (!ParseNewLine() && ParseAny())
            {
            }

            return true;
        }

        return false;
    }

    public bool SkipDoubleQuotedLiteral()
    {
        if (ParseStr(@""""))
        {
            // The doubled quote is tested before the single one, so an escaped quote stays inside
            // the literal. The loop ends at a lone closing quote, or when ParseAny fails at the
            // end of input.
            while (ParseStr(@"""""") || !ParseStr(@"""") && ParseAny())
            {
            }

            return true;
        }

        return false;
    }

    public bool SkipQuotedLiteral()
    {
        if (ParseStr(@"'"))
        {
            while (ParseStr(@"''") || !ParseStr(@"'") && ParseAny())
            {
            }

            return true;
        }

        return false;
    }
}

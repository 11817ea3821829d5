#nullable enable
using System;
using System.Collections.Generic;

namespace Welletec.Plm.DbAccess
{
    /// <summary>
    /// Splits a SQL Server script into batches at lines holding only the batch delimiter. The
    /// delimiter lines themselves are never part of a batch.
    /// </summary>
    internal class SqlBatchSplitter : DbBatchSplitter
    {
        internal override List<String> Split(String text)
        {
            var parser = new Parser(text);
            return parser.Parse("go");
        }

        private class Parser : BatchSplitterParserBase
        {
            public Parser(String buffer) : base(buffer) { }

            private Boolean SkipBlockComment()
            {
                if (!ParseStr("/*"))
                    return false;
                while (!ParseStr("*/") && (SkipBlockComment() || ParseAny())) ;
                return true;
            }

            /// <summary>
            /// A bracketed identifier is skipped whole, so a name like [go] never counts as a
            /// delimiter.
            /// </summary>
            private Boolean SkipSquareBrackets()
            {
                if (!ParseStr("["))
                    return false;
                while (!ParseStr("]") && ParseAny()) ;
                return true;
            }

            // go statements need to be on a new line and followed by a new line or EOF, but also can be preceded by a bunch of space, which includes comments
            // space, newline and comments
            // cf. https://www.sqlshack.com/learn-go-keyword-in-sql-server/
            // cf. https://msdn.microsoft.com/en-us/library/ms183473%28v=sql.90%29.aspx
            private Boolean ParseGoStatement(String batchDelimiter, Boolean newLineFound) =>
                Group(() =>
                {
                    // newLineFound lets the delimiter count without a newline of its own, at
                    // script start or after a line comment or previous delimiter line.
                    if (!ParseNewLine() && !newLineFound)
                        return false;
                    while (SkipBlockComment() || ParseSpace()) ;
                    if (!ParseStr(batchDelimiter, true))
                        return false;
                    while (ParseSpace()) ;
                    // A trailing line comment also ends the delimiter line, as in "go -- next".
                    var result = SkipLineComment();
                    return (Eof || ParseNewLine()) || result;
                });

            public List<String> Parse(String batchDelimiter)
            {
                var result = new List<String>();

                var splitStart = 0;
                /* we need to determine if current parse position is start of a new line,
                   for parsing GoStatements, first is the start of the script */
                var isNewLine = true;

                while (!Eof)
                {
                    if (SkipLineComment())
                    {
                        // A line comment runs to the end of its line, so whatever follows starts a
                        // new line.
                        isNewLine = true;
                    }
                    else if (SkipBlockComment()
                        || SkipQuotedLiteral()
                        || SkipDoubleQuotedLiteral()
                        || SkipSquareBrackets())
                    { }
                    else
                    {
                        // Captured before the attempt, so the batch ends before the newline that
                        // precedes the delimiter line.
                        var prevParsePosition = Position;
                        /* special condition 
                         * go is a new line statement, which is
                         * preceded by a new line statement or
                         * the start of the script
                         * followed by a line comment or EOF
                         * while it also is allowed to be 
                         * surrounded by spaces and block comments
                         */
                        if (ParseGoStatement(batchDelimiter, isNewLine))
                        {
                            // Example: "select 1\ngo\nselect 2" gives "select 1" here and "select
                            // 2" after the loop.
                            var statementText = Buffer.Substring(splitStart, prevParsePosition - splitStart).Trim();
                            splitStart = Position;

                            // Consecutive delimiter lines, or a delimiter at the very start, would
                            // give empty batches, which are dropped.
                            if (statementText.Length > 0)
                                result.Add(statementText);

                            isNewLine = true;
                        }
                        else
                        {
                            // Any ordinary character, spaces included, means a later delimiter on
                            // this line is ordinary text.
                            isNewLine = false;
                            ParseAny();
                        }
                    }
                }

                // Text after the last delimiter is the final batch. A script without delimiters is
                // one batch, and a blank script yields an empty list.
                var lastStatementText = GetParsed(splitStart).Trim();

                if (lastStatementText.Length > 0)
                    result.Add(lastStatementText);

                return result;
            }
        }
    }
}

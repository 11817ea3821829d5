/*
 * Splits a script into batches at lines that hold only the batch delimiter, "go" here, with
 * optional blanks, block comments and a trailing line comment. Comments, quoted literals and
 * [bracketed] names are skipped whole, so a delimiter inside them does not split. Batches are
 * trimmed and empty ones dropped. Example: "select 1\ngo\nselect 2" gives "select 1" and "select
 * 2".
 */
using System.Collections.Generic;

namespace Welletec.Plm.DbAccess
{
	internal class SqlBatchSplitter : DbBatchSplitter
	{
		internal override List<string> Split(string text)
		{
			return new Parser(text).Parse("go");
		}

		class Parser : BatchSplitterParserBase
		{
			public Parser(string buffer) : base(buffer)
			{
			}

			bool SkipBlockComment()
			{
				if (ParseStr("/*"))
				{
					while (!ParseStr("*/") && (SkipBlockComment() || ParseAny()))
					{ }
					return true;
				}

				return false;
			}

			bool SkipSquareBrackets()
			{
				if (ParseStr("["))
				{
					while (!ParseStr("]") && ParseAny())
					{ }
					return true;
				}

				return false;
			}

			bool ParseGoStatement(string batchDelimiter, bool newLineFound)
			{
				return Group(() =>
				{
					// The delimiter only counts at the start of a line, either right after a
					// newline consumed here or when the caller already saw one.
					if (!ParseNewLine() && !newLineFound)
						return false;

					while (SkipBlockComment() || ParseSpace())
					{ }

					if (!ParseStr(batchDelimiter, true))
						return false;

					while (ParseSpace())
					{ }

					bool newLine = SkipLineComment();

					// The non-short-circuit | still consumes the newline when a line comment was
					// skipped.
					return Eof || ParseNewLine() | newLine;
				});
			}

			public List<string> Parse(string batchDelimiter)
			{
				var result = new List<string>();
				int startPos = 0;
				bool newLineFound = true;

				while (!Eof)
				{
					if (SkipLineComment())
					{
						newLineFound = true;
					}
					else if (SkipBlockComment() || SkipQuotedLiteral() || SkipDoubleQuotedLiteral() || SkipSquareBrackets())
					{
						continue;
					}
					else
					{
						int p = Position;
						if (ParseGoStatement(batchDelimiter, newLineFound))
						{
							// p is the position before the delimiter line, so the delimiter is
							// never part of a batch.
							string s = Buffer.Substring(startPos, p - startPos).Trim();
							startPos = Position;
							if (s.Length > 0)
								result.Add(s);
							newLineFound = true;
						}
						else
						{
							newLineFound = false;
							ParseAny();
						}
					}
				}

				string tail = GetParsed(startPos).Trim();
				if (tail.Length > 0)
					result.Add(tail);
				return result;
			}
		}
	}
}

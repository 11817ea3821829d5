/*
 * Splits a PostgreSQL dump read from a TextReader into chunks of whole SQL statements, so a dump
 * can be run piece by piece without holding the full text as one string. SplitStatements drives
 * ParseStatement, a character state machine that skips strings, quoted identifiers, E'...'
 * strings, dollar-quoted bodies and comments, and stops after a semicolon outside parentheses.
 * Both share a WindowBuffer that reads the input in large blocks, grows when full and can shift
 * unread text to its front. Positions returned by ParseStatement are offsets into that buffer, so
 * they are only valid until the buffer is shifted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Welletec.Plm.Common;

namespace Welletec.Plm.DbAccess
{
	internal class PostgreSqlDumpParser
	{
		/// <summary>
		/// Yields the text of one or more consecutive statements per chunk; a limit of zero or less
		/// means no limit. Empty input yields nothing, because the buffer reaches end of input in
		/// its constructor.
		/// </summary>
		public static IEnumerable<string> SplitStatements(TextReader reader, int maxStatements, int maxStatementsStringLength)
		{
			var buffer = new WindowBuffer(reader);

			int start = 0;
			int statements = 0;
			while (!buffer.Eof)
			{
				// ParseStatement returns the buffer offset just after the statement's ';', or the
				// end of the buffered text if input runs out first.
				int end = ParseStatement(buffer);
				statements++;
				// Keeps adding statements to the chunk until input ends or a limit is reached;
				// limits are checked after parsing, so a chunk can go past the length limit.
				// Example with limits (0, 10000): statements ending at 4000, 8000 and 12000 give
				// one chunk of chars 0..12000.
				if (!buffer.Eof && (maxStatements <= 0 || statements < maxStatements) &&
					(maxStatementsStringLength <= 0 || end - start < maxStatementsStringLength))
					continue;

				var stmt = buffer.Substring(start, end - start);
				yield return stmt;

				// Once more than half of the initial buffer has been consumed, the unread tail is
				// moved to offset 0; the next chunk must then start at 0, because old offsets no
				// longer point at the same text.
				if (buffer.DiscardBuffer())
					start = 0;
				else
					start = end;
				statements = 0;
			}
		}

		/// <summary>
		/// States of the ParseStatement scanner; each case consumes input and picks the next state,
		/// and End stops the scan.
		/// </summary>
		private enum ParseState
		{
			// read the next symbol
			Next,
			// analyse the current symbol
			Dispatch,
			// '...' string
			Quote,
			// "..." identifier
			DoubleQuote,
			// possible E'...' string
			EscapePrefix,
			// body of E'...' string
			EscapeString,
			// after the closing quote of E'...' string
			EscapeStringEnd,
			// E'...' string may be continued on the next line
			EscapeContinuation,
			// -- comment between parts of E'...' string
			EscapeContinuationComment,
			// $tag$ start
			Tag,
			// $tag$ name
			TagName,
			// $tag$ ... $tag$ body
			TagBody,
			// possible -- comment
			Hyphen,
			// -- comment
			LineComment,
			// possible /* comment
			Slash,
			// /* comment */, may be nested
			BlockComment,
			// '*' inside the comment
			BlockCommentStar,
			End
		}

		/// <param name="sql">Buffer with current sql text.</param>
		private static int ParseStatement(WindowBuffer sql)
		{
			int tagStart = 0, tagEnd = 0;
			// nested comments depth
			var commentDepth = 0;
			// Parenthesis nesting; a ';' only ends the statement at depth zero, and a stray ')'
			// never drives it below zero.
			var depth = 0;
			var currentSymbol = '\0';
			// Previous character, used to tell a '$' or 'E' that is part of a word from one that
			// starts a quote.
			var prevSymbol = '\0';
			var state = ParseState.Next;

			while (state != ParseState.End)
			{
				switch (state)
				{
					case ParseState.Next:
						if (sql.Eof)
						{
							state = ParseState.End;
							break;
						}
						prevSymbol = currentSymbol;
						currentSymbol = sql.PopChar();
						state = ParseState.Dispatch;
						break;

					case ParseState.Dispatch:
						switch (currentSymbol)
						{
							case '/':
								state = ParseState.Slash;
								break;
							case '-':
								state = ParseState.Hyphen;
								break;
							case '\''://string
								state = ParseState.Quote;
								break;
							case '$':
								// A '$' directly after a word character or another '$' (as in a$b)
								// is part of a name, not the start of a dollar quote.
								state = IsWordOrDollar(prevSymbol) ? ParseState.Next : ParseState.Tag;
								break;
							case '"':
								state = ParseState.DoubleQuote;
								break;
							case ';':
								// Ending here leaves the position just past the ';', so the ';'
								// belongs to the returned statement.
								state = depth == 0 ? ParseState.End : ParseState.Next;
								break;
							case '(':
								depth++;
								state = ParseState.Next;
								break;
							case ')':
								if (depth > 0) depth--;
								state = ParseState.Next;
								break;
							case 'E':
							case 'e':
								// 'E' starts an escape string only when it does not follow a Latin
								// letter, so the e in "type'" is not taken as a prefix.
								state = IsLatinLetter(prevSymbol) ? ParseState.Next : ParseState.EscapePrefix;
								break;
							default:
								state = ParseState.Next;
								break;
						}
						break;

					case ParseState.Quote:
						state = ParseState.End;
						while (!sql.Eof)
						{
							if (sql.PopChar() == '\'')
							{
								// Cleared so the closing quote is not seen as the previous
								// character of whatever follows.
								currentSymbol = '\0';
								state = ParseState.Next;
								break;
							}
						}
						break;

					case ParseState.DoubleQuote:
						state = ParseState.End;
						while (!sql.Eof)
						{
							if (sql.PopChar() == '"')
							{
								currentSymbol = '\0';
								state = ParseState.Next;
								break;
							}
						}
						break;

					case ParseState.EscapePrefix:
						if (sql.Eof)
						{
							state = ParseState.End;
							break;
						}
						prevSymbol = currentSymbol;
						currentSymbol = sql.PopChar();
						// Any character other than a quote is handed back to Dispatch, so 'E(' or
						// 'e;' are handled like ordinary text.
						state = currentSymbol == '\'' ? ParseState.EscapeString : ParseState.Dispatch;
						break;

					case ParseState.EscapeString:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							if (currentSymbol == '\'')
							{
								state = ParseState.EscapeStringEnd;
								break;
							}
							if (currentSymbol == '\\')
							{
								// A backslash consumes the next character too, so \' inside the
								// string does not close it.
								if (sql.Eof) break;
								// \ ignore pair
								sql.Next();
							}
						}
						break;

					case ParseState.EscapeStringEnd:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							// line multi quote
							if (currentSymbol == '\n' || currentSymbol == '\r')
							{
								state = ParseState.EscapeContinuation;
								break;
							}
							// Only blanks may follow the closing quote on the same line; anything
							// else is dispatched as normal text.
							if (currentSymbol != '\t' && currentSymbol != '\f' && currentSymbol != ' ')
							{
								prevSymbol = '\0';
								state = ParseState.Dispatch;
								break;
							}
						}
						break;

					case ParseState.EscapeContinuation:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							// continue symbol string '
							if (currentSymbol == '\'')
							{
								state = ParseState.EscapeString;
								break;
							}
							if (currentSymbol == '-')
							{
								// A single '-' is consumed and the following character is
								// dispatched with no previous character.
								if (sql.Eof) break;
								currentSymbol = sql.PopChar();
								if (currentSymbol == '-')
								{
									state = ParseState.EscapeContinuationComment;
									break;
								}
								// A single '-' is consumed and the character after it is
								// dispatched.
								prevSymbol = '\0';
								state = ParseState.Dispatch;
								break;
							}
							if (currentSymbol != '\t' && currentSymbol != '\n' && currentSymbol != '\f' &&
								currentSymbol != '\r' && currentSymbol != ' ')
							{
								prevSymbol = '\0';
								state = ParseState.Dispatch;
								break;
							}
						}
						break;

					case ParseState.EscapeContinuationComment:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							// newLine
							if (currentSymbol == '\r' || currentSymbol == '\n')
							{
								state = ParseState.EscapeContinuation;
								break;
							}
						}
						break;

					case ParseState.Tag:
						if (sql.Eof)
						{
							state = ParseState.End;
							break;
						}
						// Peeks with Current instead of PopChar, so tagStart can record the offset
						// of the first tag character.
						currentSymbol = sql.Current;
						// "$$" is an empty tag: tagStart and tagEnd both point at the second '$',
						// giving the two-character delimiter "$$" in TagBody.
						if (currentSymbol == '$')
						{
							// empty tag
							tagEnd = tagStart = sql.Position;
							sql.Next();
							state = ParseState.TagBody;
						}
						else if (IsWordStart(currentSymbol))
						{
							tagStart = sql.Position;
							sql.Next();
							state = ParseState.TagName;
						}
						else
						{
							// Not a tag (for example $1): the character after '$' is skipped and
							// Dispatch sees it with '$' as its predecessor.
							prevSymbol = '$';
							sql.Next();
							state = ParseState.Dispatch;
						}
						break;

					case ParseState.TagName:
						state = ParseState.End;
						while (!sql.Eof)
						{
							prevSymbol = currentSymbol;
							currentSymbol = sql.PopChar();

							if (currentSymbol == '$')
							{
								// The closing '$' has just been popped, so Position - 1 is its
								// offset; tagEnd marks the '$' that ends the tag.
								tagEnd = sql.Position - 1;
								state = ParseState.TagBody;
								break;
							}

							// A non-word character before the closing '$' means this was not a
							// dollar tag, and that character is dispatched normally.
							if (!IsWordFull(currentSymbol))
							{
								state = ParseState.Dispatch;
								break;
							}
						}
						break;

					case ParseState.TagBody:
						// Rebuilds the whole delimiter from the opening '$' to tagEnd. Example:
						// opening '$' at 10 in "$b$" gives tagStart 11, tagEnd 12, and
						// Substring(10, 3) = "$b$".
						var tag = sql.Substring(tagStart - 1, tagEnd - tagStart + 2);
						// Searches from just after the opening delimiter; IndexOf may read more
						// input from the reader while searching.
						var indexTag = sql.IndexOf(tag, tagEnd + 1);
						if (indexTag == -1)
						{
							// An unclosed dollar quote swallows the rest of the input as part of
							// this statement.
							sql.SetPosition(sql.Length);
							state = ParseState.End;
							break;
						}
						// Moves past the closing delimiter: with "$b$" found at 20, the new
						// position is 20 + 12 - 11 + 2 = 23.
						sql.SetPosition(indexTag + tagEnd - tagStart + 2);
						currentSymbol = '\0';
						state = ParseState.Next;
						break;

					case ParseState.Hyphen:
						if (sql.Eof)
						{
							state = ParseState.End;
							break;
						}
						currentSymbol = sql.PopChar();
						if (currentSymbol == '-')
						{
							state = ParseState.LineComment;
						}
						else
						{
							prevSymbol = '\0';
							state = ParseState.Dispatch;
						}
						break;

					case ParseState.LineComment:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							// newLine
							if (currentSymbol == '\r' || currentSymbol == '\n')
							{
								state = ParseState.Next;
								break;
							}
						}
						break;

					case ParseState.Slash:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							if (currentSymbol == '*')
							{
								commentDepth++;
								state = ParseState.BlockComment;
								break;
							}
							// Repeated slashes are read in the loop; the first other character
							// decides whether we are still inside a comment or back in normal
							// text.
							if (currentSymbol != '/')
							{
								if (commentDepth > 0)
								{
									state = ParseState.BlockComment;
								}
								else
								{
									prevSymbol = '\0';
									state = ParseState.Dispatch;
								}
								break;
							}
						}
						break;

					case ParseState.BlockComment:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							if (currentSymbol == '*')
							{
								state = ParseState.BlockCommentStar;
								break;
							}
							if (currentSymbol == '/')
							{
								state = ParseState.Slash;
								break;
							}
						}
						break;

					case ParseState.BlockCommentStar:
						state = ParseState.End;
						while (!sql.Eof)
						{
							currentSymbol = sql.PopChar();
							if (currentSymbol == '/')
							{
								commentDepth--;
								// Scanning resumes in normal text only when the outermost comment
								// closes.
								state = commentDepth > 0 ? ParseState.BlockComment : ParseState.Next;
								break;
							}

							if (currentSymbol != '*')
							{
								state = ParseState.BlockComment;
								break;
							}
						}
						break;
				}
			}

			// Every path to End leaves Position either just after the ';' or at the end of the
			// buffered text.
			return sql.Position;
		}

		internal static bool IsLatinLetter(char c)
		{
			return 'a' <= c && c <= 'z' || 'A' <= c && c <= 'Z';
		}

		internal static bool IsWordStart(char c)
		{
			// Codes 128..255 count as word characters, matching the Latin-1 range; higher Unicode
			// characters do not.
			return 'a' <= c && c <= 'z' || 'A' <= c && c <= 'Z' || c == '_' || 128 <= c && c <= 255;
		}

		internal static bool IsWordFull(char c)
		{
			return 'a' <= c && c <= 'z' || 'A' <= c && c <= 'Z' || '0' <= c && c <= '9' || c == '_' ||
				   128 <= c && c <= 255;
		}

		internal static bool IsWordOrDollar(char c)
		{
			switch (c)
			{
				case '_':
				case '$':
					return true;

				default:
					return 'a' <= c && c <= 'z' ||
						   'A' <= c && c <= 'Z' ||
						   '0' <= c && c <= '9' ||
						   128 <= c && c <= 255;
			}
		}

		/// <summary>
		/// Growable char window over the reader. Position is the next character to read; Current
		/// and PopChar do no bounds check, so callers must test Eof first.
		/// </summary>
		private class WindowBuffer
		{
			/// <summary>
			/// 8,388,608 chars; also the growth step and, halved, the threshold for DiscardBuffer.
			/// </summary>
			private const int InitialBufferSize = 1024*1024*8;
			private readonly TextReader _reader;
			char[] _buffer = new char[InitialBufferSize];
			int _bufferSize = 0;

			/// <summary>
			/// Set once a read from the reader returns no characters; IndexOf can set it while
			/// reading ahead of Position.
			/// </summary>
			public bool Eof { get; private set; } = false;
			public int Position { get; private set; }

			public WindowBuffer(TextReader reader)
			{
				_reader = reader;
				ReadMore();
			}

			public int Length => _bufferSize;

			public void SetPosition(int position)
			{
				// Positions 0 through Length are allowed; setting the position to Length reads
				// more input or marks end of input.
				if (position < 0 || position > _bufferSize)
					throw new IndexOutOfRangeException();

				Position = position;
				if (Position >= _bufferSize)
					ReadMore();
			}

			public char Current => _buffer[Position];

			public char PopChar()
			{
				var result = _buffer[Position];
				Next();
				return result;
			}

			public void Next()
			{
				Position++;
				if (Position >= _bufferSize)
					ReadMore();
			}

			public bool DiscardBuffer()
			{
				// Shifting only after 4,194,304 consumed chars keeps the copy rare while bounding
				// memory for long dumps.
				if (Position > InitialBufferSize / 2)
				{
					Array.Copy(_buffer, Position, _buffer, 0, _bufferSize - Position);
					_bufferSize -= Position;
					Position = 0;
					return true;
				}
				return false;
			}

			public string Substring(int position, int length)
			{
				return new string(_buffer, position, length);
			}

			public int IndexOf(string value, int startIndex)
			{
				char c = value[0];
				// Linear scan for the first occurrence at or after startIndex, pulling more input
				// whenever the scan reaches the buffered end; returns -1 only once the reader is
				// exhausted.
				for (int i = startIndex; i < _bufferSize || ReadMore(); i++)
				{
					if (_buffer[i] == c)
					{
						// The vi == value.Length test comes first so a full match returns before
						// any further read or bounds check.
						for (int vi = 1, bi = i + 1; vi == value.Length || bi < _bufferSize || ReadMore(); bi++, vi++)
						{
							if (vi == value.Length) return i;
							if (value[vi] != _buffer[bi])
							{
								break;
							}
						}
					}
				}

				return -1;
			}

			private bool ReadMore()
			{
				// A full buffer is replaced by one larger by InitialBufferSize with the old
				// contents copied, so existing offsets stay valid.
				if (_bufferSize == _buffer.Length)
				{
					char[] newBuffer = new char[_buffer.Length + InitialBufferSize];
					Array.Copy(_buffer, newBuffer, _buffer.Length);
					_buffer = newBuffer;
				}

				// Fills only the free tail of the array; the count is characters, not bytes.
				var bytesRead = _reader.Read(_buffer, _bufferSize, _buffer.Length - _bufferSize);
				_bufferSize += bytesRead;
				if (bytesRead == 0)
				{
					Eof = true;
					return false;
				}
				return true;
			}
		}
	}
}

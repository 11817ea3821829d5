/*
 * Splits a PostgreSQL script read from a TextReader into text batches that each hold one or more
 * whole statements. WindowBuffer keeps a growing char array over the reader with a cursor that
 * refills from the reader when it reaches the end of the buffered text. ParseStatement moves that
 * cursor to the end of one statement, passing over strings, dollar-quoted bodies, escape strings
 * and comments so that semicolons inside them don't count. SplitStatements collects consecutive
 * statements into a batch and compacts the buffer after each batch, so positions from
 * ParseStatement are buffer indices that hold only until the next DiscardBuffer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Welletec.Plm.DbAccess
{
	internal class PostgreSqlDumpParser
	{
		/// <summary>
		/// Lazily yields batches, each the text from lastPosition to the end of the last parsed
		/// statement. A batch closes at end of input, after maxStatements statements, or once its
		/// text reaches maxStatementsStringLength chars; zero turns a limit off. With a 10000 limit
		/// and 4000-char statements the length goes 4000, 8000, 12000, so the third statement
		/// closes a batch of three. An empty reader yields nothing.
		/// </summary>
		public static IEnumerable<string> SplitStatements(TextReader reader, int maxStatements, int maxStatementsStringLength)
		{
			WindowBuffer sql = new WindowBuffer(reader);

			int lastPosition = 0;
			int countStatements = 0;
			while (!sql.Eof)
			{
				int end = ParseStatement(sql);
				countStatements++;

				if (sql.Eof || (maxStatements > 0 && countStatements >= maxStatements || maxStatementsStringLength > 0 && (end - lastPosition) >= maxStatementsStringLength))
				{
					string statement = sql.Substring(lastPosition, end - lastPosition);

					yield return statement;

					// After compaction the unread text sits at index 0, so the next batch starts
					// there; otherwise it starts where this batch ended.
					if (sql.DiscardBuffer())
					{
						lastPosition = 0;
					}
					else
					{
						lastPosition = end;
					}
					countStatements = 0;
				}
			}
		}

		private class WindowBuffer
		{
			public int Position { get; private set; }

			private int _bufferSize;
			/// <summary>
			/// 8M chars is both the growth step for the array and twice the compaction threshold.
			/// </summary>
			private const int InitialBufferSize = 1024 * 1024 * 8;
			private char[] _buffer = new char[InitialBufferSize];
			private readonly TextReader _reader;

			public WindowBuffer(TextReader reader)
			{
				_reader = reader;
				ReadMore();
			}

			public int Length => _bufferSize;

			/// <summary>
			/// Accepts positions up to _bufferSize inclusive; landing on the end triggers a refill,
			/// or sets Eof when the reader is empty.
			/// </summary>
			public void SetPosition(int position)
			{
				if (position < 0 || position > _bufferSize)
				{
					throw new IndexOutOfRangeException();
				}

				Position = position;
				if (Position >= _bufferSize)
				{
					ReadMore();
				}
			}

			public bool DiscardBuffer()
			{
				// Compacts only once the cursor is past half the initial size (4M chars), so small
				// batches don't each pay for a copy; the unread tail moves to the front.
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

			/// <summary>
			/// Returns the buffer index of the first match at or after startIndex, reading more
			/// input while scanning, or -1 once input runs out. The `k == value.Length` term lets a
			/// match whose last char is the last char of the input still complete.
			/// </summary>
			public int IndexOf(string value, int startIndex)
			{
				char c = value[0];
				for (int i = startIndex; i < _bufferSize || ReadMore(); i++)
				{
					if (_buffer[i] == c)
					{
						int k = 1;
						for (int j = i + 1; k == value.Length || j < _bufferSize || ReadMore(); j++)
						{
							if (k == value.Length)
							{
								return i;
							}

							if (value[k] != _buffer[j])
							{
								break;
							}

							k++;
						}
					}
				}

				return -1;
			}

			public char Current
			{
				get { return _buffer[Position]; }
			}

			public bool Eof { get; private set; }

			public char PopChar()
			{
				char ret = _buffer[Position];
				Next();
				return ret;
			}

			public void Next()
			{
				Position += 1;
				// Reaching the end of buffered text refills, so Position equals _bufferSize only
				// after the reader is exhausted.
				if (Position >= _bufferSize)
				{
					ReadMore();
				}
			}

			private bool ReadMore()
			{
				// A full array is replaced by one larger by InitialBufferSize before reading into
				// the free tail.
				if (_bufferSize == _buffer.Length)
				{
					char[] newBuffer = new char[_buffer.Length + InitialBufferSize];
					Array.Copy(_buffer, newBuffer, _buffer.Length);
					_buffer = newBuffer;
				}

				int charsRead = _reader.Read(_buffer, _bufferSize, _buffer.Length - _bufferSize);
				_bufferSize += charsRead;
				if (charsRead == 0)
				{
					Eof = true;
					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Returns the buffer position just after the first ';' met outside parentheses and outside
		/// skipped text, or the position at end of input when there is none.
		/// </summary>
		private static int ParseStatement(WindowBuffer sql)
		{
			bool IsLetter(char ch)
			{
				return 'a' <= ch && ch <= 'z' || 'A' <= ch && ch <= 'Z';
			}

			bool IsIdentifierStart(char ch)
			{
				return 'a' <= ch && ch <= 'z' || 'A' <= ch && ch <= 'Z' || ch == '_' || 128 <= ch && ch <= 255;
			}

			// следующие символы могут встречаться в имени тэга внутри $tag$...$tag$
			bool IsDollarTagIdentifier(char ch)
			{
				return 'a' <= ch && ch <= 'z' || 'A' <= ch && ch <= 'Z' || '0' <= ch && ch <= '9' || ch == '_' || 128 <= ch && ch <= 255;
			}
			bool IsIdentifier(char ch)
			{
				return 'a' <= ch && ch <= 'z' || 'A' <= ch && ch <= 'Z' || '0' <= ch && ch <= '9' || ch == '_' || ch == '$' || 128 <= ch && ch <= 255;
			}

			int depthCommentBlock = 0;
			int depthParenthesis = 0;
			char prevChar = '\0';
			char currentChar = '\0';
			// текущий символ нужно разобрать повторно, не читая следующий
			bool redispatch = false;
			while (true)
			{
				if (!redispatch)
				{
					if (sql.Eof) break;
					prevChar = currentChar;
					currentChar = sql.PopChar();
				}

				redispatch = false;
				switch (currentChar)
				{
					case '\'':
						// A doubled quote closes the string and the second quote opens a new one,
						// so '' escapes are passed over.
						while (!sql.Eof && sql.PopChar() != '\'') { }
						currentChar = '\0';
						break;
					case '$':
					{
						// A '$' right after an identifier char belongs to that identifier and
						// starts no dollar quote.
						if (IsIdentifier(prevChar))
						{
							break;
						}

						if (sql.Eof) return sql.Position;
						int tagOpenBegin;
						int tagOpenEnd = -1;
						currentChar = sql.Current;
						if (currentChar == '$')
						{
							tagOpenBegin = tagOpenEnd = sql.Position;
							sql.Next();
						}
						else if (IsIdentifierStart(currentChar))
						{
							tagOpenBegin = sql.Position;
							sql.Next();
							while (true)
							{
								if (sql.Eof) return sql.Position;
								prevChar = currentChar;
								currentChar = sql.PopChar();

								if (currentChar == '$')
								{
									tagOpenEnd = sql.Position - 1;
									break;
								}

								if (!IsDollarTagIdentifier(currentChar))
								{
									break;
								}
							}

							if (tagOpenEnd < 0)
							{
								redispatch = true;
								break;
							}
						}
						else
						{
							prevChar = '$';
							sql.Next();
							redispatch = true;
							break;
						}

						// The tag includes both dollars: for "$fn$" tagOpenBegin points at 'f' and
						// tagOpenEnd at the second '$', giving length 4 from the first '$'; for
						// "$$" both indices point at the second '$', giving "$$".
						string tag = sql.Substring(tagOpenBegin - 1, tagOpenEnd - tagOpenBegin + 2);

						int tagCloseBegin = sql.IndexOf(tag, tagOpenEnd + 1);
						if (tagCloseBegin == -1)
						{
							// тэг не закрыт
							return sql.Length;
						}

						// Tag length added to the closing match puts the cursor just past the
						// closing tag.
						sql.SetPosition(tagCloseBegin + tagOpenEnd - tagOpenBegin + 2);
						currentChar = '\0';
						break;
					}
					case ';':
						if (depthParenthesis == 0)
						{
							return sql.Position;
						}
						break;
					case '(':
						depthParenthesis++;
						break;
					case ')':
						if (depthParenthesis > 0)
						{
							depthParenthesis--;
						}
						break;
					case 'E':
					case 'e':
					{
						// An E that ends a word, as in "like", is not an escape-string prefix.
						if (IsLetter(prevChar))
						{
							break;
						}

						if (sql.Eof) return sql.Position;
						prevChar = currentChar;
						currentChar = sql.PopChar();
						if (currentChar != '\'')
						{
							redispatch = true;
							break;
						}

						// строка E'...' с экранированием, может продолжаться со следующей строки
						bool continued;
						do
						{
							while (true)
							{
								if (sql.Eof) return sql.Position;
								currentChar = sql.PopChar();
								if (currentChar == '\'') break;
								// A backslash makes the next char literal, so \' doesn't end the
								// string.
								if (currentChar == '\\')
								{
									if (sql.Eof) return sql.Position;
									sql.Next();
								}
							}

							bool lineBreak = false;
							while (true)
							{
								if (sql.Eof) return sql.Position;
								currentChar = sql.PopChar();
								if (currentChar == '\n' || currentChar == '\r')
								{
									lineBreak = true;
									break;
								}

								if (currentChar != '\t' && currentChar != '\f' && currentChar != ' ')
								{
									break;
								}
							}

							continued = false;
							// After a line break, blanks and -- comments may come before a quote
							// that continues the same string; any other char ends the string.
							while (lineBreak)
							{
								if (sql.Eof) return sql.Position;
								currentChar = sql.PopChar();
								if (currentChar == '\'')
								{
									continued = true;
									break;
								}

								if (currentChar == '-')
								{
									if (sql.Eof) return sql.Position;
									currentChar = sql.PopChar();
									if (currentChar != '-')
									{
										break;
									}

									while (true)
									{
										if (sql.Eof) return sql.Position;
										currentChar = sql.PopChar();
										if (currentChar == '\r' || currentChar == '\n') break;
									}

									continue;
								}

								if (currentChar != '\t' && currentChar != '\n' && currentChar != '\f' && currentChar != '\r' && currentChar != ' ')
								{
									break;
								}
							}
						}
						while (continued);

						// The char that ended the string is parsed again as ordinary input.
						prevChar = '\0';
						redispatch = true;
						break;
					}
					case '"':
						while (!sql.Eof && sql.PopChar() != '"') { }
						currentChar = '\0';
						break;
					case '-':
						if (sql.Eof) return sql.Position;
						currentChar = sql.PopChar();
						// A lone '-' is an operator; the char after it is parsed again.
						if (currentChar != '-')
						{
							prevChar = '\0';
							redispatch = true;
							break;
						}

						while (true)
						{
							if (sql.Eof) return sql.Position;
							currentChar = sql.PopChar();
							if (currentChar == '\r' || currentChar == '\n') break;
						}

						break;
					case '/':
					{
						bool afterSlash = true;
						bool afterStar = false;
						while (true)
						{
							if (sql.Eof) return sql.Position;
							currentChar = sql.PopChar();

							if (afterSlash)
							{
								if (currentChar == '*')
								{
									depthCommentBlock++;
									afterSlash = false;
								}
								else if (currentChar != '/')
								{
									// A slash not opening a comment, outside any comment, is
									// division; the next char is parsed again.
									if (depthCommentBlock <= 0)
									{
										prevChar = '\0';
										redispatch = true;
										break;
									}

									afterSlash = false;
								}
							}
							else if (afterStar)
							{
								if (currentChar == '/')
								{
									depthCommentBlock--;

									if (depthCommentBlock <= 0)
									{
										break; // while
									}

									afterStar = false;
								}
								else if (currentChar != '*')
								{
									afterStar = false;
								}
							}
							else if (currentChar == '*')
							{
								afterStar = true;
							}
							else if (currentChar == '/')
							{
								afterSlash = true;
							}
						}

						break;
					}
				}
			}

			return sql.Position;
		}
	}
}

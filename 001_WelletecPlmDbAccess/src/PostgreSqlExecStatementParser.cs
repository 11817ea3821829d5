/*
 * Recognizes a statement of the form `exec name[.name](param => value, ...);` and records the
 * function name and one binding per parameter. A value is either a query parameter written
 * `:name:` or a literal (null, digits or a single-quoted string) with an optional `::type` cast,
 * which is kept as raw text. All parsing runs in the nested Parser's constructor on top of
 * ParserBase; input not starting with the word exec leaves IsExecStatement false, with no function
 * name and no bindings.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Welletec.Plm.Common;

namespace Welletec.Plm.DbAccess
{
	[DebuggerDisplay("{ParameterName} => {Expression}")]
	public class PostgreSqlExecStatementBinding
	{
		public string ParameterName { get; set; }
		public string Expression { get; set; }
		public bool IsQueryParameterBinding { get; set; }
	}

	public class PostgreSqlExecStatementParser
	{
		class Parser : ParserBase
		{
			public bool IsExecStatement { get; }
			public string FunctionName { get; }
			public Dictionary<string, PostgreSqlExecStatementBinding> Bindings { get; }

			public Parser(string buffer) : base(buffer)
			{
				Bindings = new Dictionary<string, PostgreSqlExecStatementBinding>();

				SkipBlanks();

				IsExecStatement = ParseStr("exec", requireBounds: true) && SkipBlanks();
				if (!IsExecStatement)
				{
					return;
				}

				Expected(ParseIdent(out string func), "ожидалось имя функции");
				string schema = null;
				if (ParseChar('.'))
				{
					Expected(ParseIdent(out schema), "ожидалось имя функции");
				}

				FunctionName = schema != null ? func + "." + schema : func;
				SkipBlanks();

				Expected(ParseChar('('), "ожидался список параметров функции");
				// A list with no parameter, "()", leaves the loop at once with no bindings.
				do
				{
					SkipBlanks();
					if (!ParseIdent(out string name)) break;
					// Names are dictionary keys under the default, case-sensitive comparer, so "a"
					// and "A" count as different parameters.
					if (Bindings.ContainsKey(name)) ThrowParserException($"параметр {name} встречается несколько раз");
					SkipBlanks();
					Expected(ParseStr("=>", requireBounds: false), "ожидался символ =>");
					SkipBlanks();

					if (ParseChar(':'))
					{
						// Expression stores the query parameter name without its colons.
						Expected(ParseIdent(out var queryParameter) && ParseChar(':'), "ожидался параметр запроса");
						Bindings.Add(name, new PostgreSqlExecStatementBinding { ParameterName = name, Expression = queryParameter, IsQueryParameterBinding = true });
					}
					else
					{
						int digits = 0;
						string literal = null;
						int beginValue = Position;
						if ((ParseStr("null", true) ||
						     ParseDigits(ref digits) ||
						     ParseStringLiteral('\'', ref literal)) &&
						    Optional(ParseStr("::", false) &&
						             Expected(ParseIdent(out string _), "type expected")))
						{
							// GetParsed keeps the literal exactly as written, cast included, e.g.
							// `'abc'::text`, and that text is later placed into SQL as is.
							Bindings.Add(name, new PostgreSqlExecStatementBinding { ParameterName = name, Expression = GetParsed(beginValue) });
						}
						else ThrowParserException("некорректное значение параметра, ожидалось: параметр запроса, число, строка или значение NULL");
					}

					SkipBlanks();
				} while (ParseChar(','));

				SkipBlanks();
				Expected(ParseChar(')'), "ожидался символ конца списка параметров ')'");
				SkipBlanks();
				Expected(ParseChar(';'), "ожидался символ конца выражения ';'");
			}
		}

		private readonly Parser _parser;

		public bool IsExecStatement => _parser.IsExecStatement;

		public string FunctionName => _parser.FunctionName;

		public IReadOnlyDictionary<string, PostgreSqlExecStatementBinding> Bindings => _parser.Bindings;

		public PostgreSqlExecStatementParser(string queryText)
		{
			_parser = new Parser(queryText);
		}
	}
}

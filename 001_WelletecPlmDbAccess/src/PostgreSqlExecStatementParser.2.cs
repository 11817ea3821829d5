/*
 * Recognises an "exec" call written as exec name(param => value, ...); and splits it into the
 * function name and one binding per parameter. A value is either a query parameter wrapped in
 * colons, as :x:, or a null, digit or single-quoted literal with an optional ::type cast, kept as
 * raw text. The outer class only exposes what the inner Parser computes in its constructor; when
 * the text does not start with exec, the other fields are left empty.
 */
using System.Collections.Generic;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;

namespace Welletec.Plm.DbAccess
{
	public class PostgreSqlExecStatementBinding
	{
		/// Parameter name from the function signature
		public string ParameterName { get; set; }
		/// Expression that must be bound to the parameter. Could be constant or query parameter name
		public string Expression { get; set; }
		/// Is the expression related to n query parameter
		public bool IsQueryParameterBinding { get; set; }
	}

	public class PostgreSqlExecStatementParser
	{
		readonly Parser _parser;

		public bool IsExecStatement => _parser.IsExecStatement;
		public string FunctionName => _parser.FunctionName;
		public IReadOnlyDictionary<string, PostgreSqlExecStatementBinding> Bindings => _parser.Bindings;

		public PostgreSqlExecStatementParser(string queryText)
		{
			_parser = new Parser(queryText);
		}

		class Parser : ParserBase
		{
			public bool IsExecStatement { get; }
			public string FunctionName { get; }
			public Dictionary<string, PostgreSqlExecStatementBinding> Bindings { get; }

			public Parser(string buffer) : base(buffer)
			{
				Bindings = new Dictionary<string, PostgreSqlExecStatementBinding>();
				SkipBlanks();
				// The remaining fields are only parsed when the statement starts with exec; plain
				// SQL leaves FunctionName null and Bindings empty.
				IsExecStatement = ParseStr("exec", true) && SkipBlanks();
				if (!IsExecStatement)
					return;

				string functionName = null;
				Expected(ParseIdent(ref functionName), "ожидалось имя функции");
				string secondPart = null;
				if (ParseChar('.'))
					Expected(ParseIdent(ref secondPart), "ожидалось имя функции");

				// An optional second identifier after '.' gives a qualified name, as s.f.
				FunctionName = secondPart != null ? functionName + "." + secondPart : functionName;

				SkipBlanks();
				Expected(ParseChar('('), "ожидался список параметров функции");

				string parameterName = null;
				string expression = null;
				int i = 0;
				string s = null;
				while (true)
				{
					SkipBlanks();

					// An empty list, as f();, ends the loop at once and goes on to the closing
					// ')'.
					if (!ParseIdent(ref parameterName))
					{
						break;
					}
					// Bindings uses the default ordinal comparer, so names differing only in case
					// are not treated as duplicates.
					if (Bindings.ContainsKey(parameterName))
						ThrowParserException("параметр " + parameterName + " встречается несколько раз");

					SkipBlanks();
					Expected(ParseStr("=>"), "ожидался символ =>");
					SkipBlanks();

					if (ParseChar(':'))
					{
						// The name between the colons is stored without them: a => :x: gives
						// Expression "x".
						Expected(ParseIdent(ref expression) && ParseChar(':'), "ожидался параметр запроса");
						Bindings.Add(parameterName,
							new PostgreSqlExecStatementBinding
							{
								ParameterName = parameterName,
								Expression = expression,
								IsQueryParameterBinding = true
							});
					}
					else
					{
						var exprBegin = Position;
						// The literal and any cast are kept as raw text from exprBegin: b =>
						// 5::int4 gives Expression "5::int4".
						if (
							// all bindings such as 'yes'::regclass 
							(ParseStr("null", true) || ParseDigits(ref i) || ParseStringLiteral('\'', ref s)) &&
								Optional(ParseStr("::") && Expected(ParseIdent(ref s), "type expected")))
							Bindings.Add(parameterName, new PostgreSqlExecStatementBinding
							{
								ParameterName = parameterName,
								Expression = GetParsed(exprBegin)
							});
						else
							ThrowParserException("некорректное значение параметра, ожидалось: параметр запроса, число, строка или значение NULL");
					}

					SkipBlanks();
					if (!ParseChar(','))
					{
						break;
					}
				}

				SkipBlanks();
				Expected(ParseChar(')'), "ожидался символ конца списка параметров ')'");
				SkipBlanks();
				Expected(ParseChar(';'), "ожидался символ конца выражения ';'");
			}
		}
	}
}

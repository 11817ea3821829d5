/*
 * Prepares SQL procedure scripts for loading into a database. NormalizeScript strips comments
 * through DeleteSQLComments and collapses whitespace. GetProcedureName finds the single
 * REP_-prefixed procedure declared after CREATE PROCEDURE or CREATE PROC. For MS SQL,
 * WriteHeaderFooter formats that name into templates that drop any existing procedure first and
 * grant execute on it afterwards. The class keeps no state.
 */
using Welletec.Plm.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welletec.Plm.AppServer.Common
{
	/// <summary> Шаблонная обработка скриптов для загрузки в БД </summary>
	public static class ScriptTemplates
	{
		/// <summary>
		/// {0} takes the procedure name. The drop runs only when object_id finds an existing
		/// procedure, so the script can be rerun.
		/// </summary>
		private const string msHead = @"SET QUOTED_IDENTIFIER ON
GO
SET ANSI_NULLS ON
GO
if object_id('dbo.[{0}]', 'P') is not null drop procedure dbo.[{0}]
GO
";

		private const string msFoot =
		@"
GO
SET QUOTED_IDENTIFIER OFF
GO
SET ANSI_NULLS ON
GO
grant execute on dbo.[{0}] to LoodsmanUsers
";

		private const string oraHead = @"CREATE OR REPLACE {0}";

		/// <summary>
		/// Searched case-insensitively. The short form is tried only when the long form appears
		/// nowhere in the script.
		/// </summary>
		private const string msEmptyHead = "CREATE PROCEDURE";
		private const string msEmptyHeadMin = "CREATE PROC";

		private const string errStoredProcDoublePrefixRep = @"Невозможно определить название исполняемой хранимой процедуры.
Скрипт содержит описание нескольких хранимых процедур, названия которых начинается с префикса ""REP_"".
";
		private const string errStoredProcNotFound = @"Не удалось найти описание хранимой процедуры.
Название хранимой процедуры должно начинаться с префикса ""REP_"".";

		/// <summary>
		/// States of the character scanner in DeleteSQLComments.
		/// </summary>
		private enum State { Code, String, LineComment, Comment }

		/// <summary> Убирает из скрипта SQL комментарии </summary>
		public static string DeleteSQLComments(string script)
		{
			// Single-pass state machine: quotes in code toggle String, and quotes inside comments
			// are ignored.
			var sb = new StringBuilder();
			State state = State.Code;
			int i = 0;
			char[] CR_LF = { '\r', '\n' };
			foreach (var ch in script)
			{
				if (state == State.Comment && i > 1 && script[i - 2] == '*' && script[i - 1] == '/')
					state = State.Code;

				if (ch == '\'')
				{
					switch (state)
					{
						case State.LineComment:
						case State.Comment:
							break;
						case State.Code:
							state = State.String;
							break;
						case State.String:
							state = State.Code;
							break;
						default:
							throw new ArgumentOutOfRangeException($"{state}");
					}
				}
				if (state == State.Code && ch == '-' && i < script.Length - 1 && script[i + 1] == '-')
					state = State.LineComment;
				if (state == State.Code && ch == '/' && i < script.Length - 1 && script[i + 1] == '*')
					state = State.Comment;

				// The line break that ends a line comment switches back to Code before the append,
				// so it is kept: "x--y\nz" gives "x\nz".
				if (state == State.LineComment)
				{
					if (CR_LF.Select(x => x).Contains(ch))
						state = State.Code;
				}

				switch (state)
				{
					case State.Code:
					case State.String:
						sb.Append(ch);
						break;
					case State.LineComment:
					case State.Comment:
						break;
					default:
						throw new ArgumentOutOfRangeException($"{state}");
				}
				i++;
			}

			return sb.ToString();
		}

		/// <summary> Удаляет символы комментариев sql </summary>
		/// <param name="script"> Скрипт </param>
		/// <param name="isUpper"> Привести к верхнему регистру </param>
		/// <returns> Преобразованный скрипт </returns>
		public static string NormalizeScript(string script, bool isUpper = true)
		{
			// Comments are removed before uppercasing and whitespace collapsing, so text inside a
			// comment never reaches the result.
			var retScript = DeleteSQLComments(script.Trim());

			if (isUpper)
				retScript = retScript.ToUpper();

			// Each run of spaces, tabs or line breaks becomes one space, e.g. "A\r\n  B" becomes
			// "A B".
			retScript = Regex.Replace(retScript, @"\s+", " ");
			return retScript;
		}

		/// <summary>
		/// Replaces every other delimiter in a local copy with the first one, then finds that one
		/// from pos. The result is the earliest position of any delimiter, or -1.
		/// </summary>
		private static int Find(string[] values, string text, int pos = 0)
		{
			if (values.Length == 0)
				return -1;
			string s = values[0];
			foreach (string v in values)
				if (v != s)
					text = text.Replace(v, s);
			return text.IndexOf(s, pos);
		}

		/// <summary> Возвращает имя процедуры из скрипта </summary>
		/// <param name="sqlDialect"> Диалект SQL </param>
		/// <param name="script"> Скрипт </param>
		/// <param name="isNeedUpper"> имя процедуры требует перевода в верхний регистр </param>
		/// <returns>Имя процедуры</returns>
		public static string GetProcedureName(DbServerType sqlDialect, string script, out bool isNeedUpper)
		{
			string retProcName = String.Empty;

			isNeedUpper = true;
			var retListProcName = new List<string>();

			if (sqlDialect == DbServerType.NotSpecified)
				throw new Exception("Неопределён диалект процедуры.");

			string HeadEmptyWord = String.Empty;
			// Only MS SQL gets a keyword. For any other specified dialect the method returns an
			// empty name.
			if (sqlDialect == DbServerType.MsSql)
				HeadEmptyWord = msEmptyHead;

			if (!String.IsNullOrEmpty(HeadEmptyWord))
			{
				int procBegIndex = script.IndexOf(HeadEmptyWord, StringComparison.OrdinalIgnoreCase);

				if (-1 == procBegIndex && sqlDialect == DbServerType.MsSql)
				{
					HeadEmptyWord = msEmptyHeadMin;
					procBegIndex = script.IndexOf(HeadEmptyWord, StringComparison.OrdinalIgnoreCase);
				}

				while (-1 != procBegIndex)
				{
					procBegIndex += HeadEmptyWord.Length;

					// Skips one space right after the keyword, so the name search starts at the
					// name.
					if (procBegIndex == script.IndexOf(" ", procBegIndex))
						procBegIndex++;

					// The name ends at the first space, tab, line break or "(". For example, "CREATE PROCEDURE
					// dbo.[REP_X](@a" gives "dbo.[REP_X]".
					var procEndIndex = Find(new string[] { " ", "(", "\t", "\r", "\n" }, script, procBegIndex);

					string curProcName = string.Empty;
					// When no delimiter follows the name (-1), the declaration is skipped.
					if (procEndIndex > procBegIndex)
					{
						curProcName = script.Substring(procBegIndex, procEndIndex - procBegIndex).Trim();
						// Removes "DBO" in any case anywhere in the name, then dots, brackets and
						// double quotes: "dbo.[REP_X]" becomes "REP_X".
						curProcName = Regex.Replace(curProcName, "DBO", "", RegexOptions.IgnoreCase).Replace(".", "");
						curProcName = curProcName.Replace("[", "").Replace("]", "");
						curProcName = curProcName.Replace("\"", "");

						// A name must be longer than four characters and start with "rep_" in any
						// case, so "REP_" alone is rejected.
						if (curProcName.Length > 4)
						{
							bool hasRepPrefix = String.Equals(curProcName.Substring(0, 4), "rep_", StringComparison.OrdinalIgnoreCase);
							if (!hasRepPrefix)
								curProcName = string.Empty;
						}
						else
							curProcName = string.Empty;

						if (!String.IsNullOrEmpty(curProcName))
							retListProcName.Add(curProcName);
					}

					// Searches again from the start of the current name, so every later
					// declaration is examined.
					procBegIndex = script.IndexOf(HeadEmptyWord, procBegIndex, StringComparison.OrdinalIgnoreCase);
				}
			}
			else
				return retProcName;

			// Exactly one REP_ name is accepted. Several names raise an error that lists them, and
			// none raises the not-found error.
			if (retListProcName.Count > 0)
			{
				if (retListProcName.Count == 1)
					retProcName = retListProcName[0];
				else
					throw new Exception(errStoredProcDoublePrefixRep + string.Join(", ", retListProcName.ToArray()));
			}
			else
			{
				throw new Exception(errStoredProcNotFound);
			}

			return retProcName;
		}

		/// <summary> Скрипт начинается с подстроки? </summary>
		public static bool ScriptBeginWith(string script, string stBegin)
		{
			// Returns false when the prefix is at least as long as the script, even if the two are
			// equal.
			if (stBegin.Length >= script.Length)
				return false;
			return String.Equals(script.Substring(0, stBegin.Length), stBegin, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary> Скрипт оканчивается подстрокой? </summary>
		public static bool ScriptEndWith(string script, string stEnd)
		{
			if (stEnd.Length >= script.Length)
				return false;
			return String.Equals(script.Substring(script.Length - stEnd.Length), stEnd, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary> Записывает шаблонизированную обертку для скрипта </summary>
		/// <param name="sqlDialect"> Диалект SQL </param>
		/// <param name="procName"> Имя процедуры </param>
		/// <param name="script"> Исходный скрипт </param>
		/// <returns> Шаблонизированный скрипт </returns>
		public static string WriteHeaderFooter(DbServerType sqlDialect, string procName, string script)
		{
			string retScript = script;
			// Only MS SQL scripts are wrapped; other dialects come back unchanged.
			if (sqlDialect == DbServerType.MsSql)
			{
				var msHeadScript = String.Format(msHead, procName);
				var msFootScript = String.Format(msFoot, procName);

				// Header and footer are compared case-insensitively and are added only when
				// absent, so wrapping an already wrapped script adds nothing.
				if (!ScriptBeginWith(script, msHeadScript))
					retScript = msHeadScript + retScript;

				if (!ScriptEndWith(script, msFootScript))
					retScript += msFootScript;
			}

			return retScript;
		}
	}
}

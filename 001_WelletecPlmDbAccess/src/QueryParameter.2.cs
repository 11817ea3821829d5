/*
 * Holds one named query parameter: its value, DbType, direction, optional table type name, and
 * flags marking it as a macro or Unicode. Direction defaults to Input, the only direction the
 * PostgreSQL query class sends to Npgsql.
 */
using System.Data;

namespace Welletec.Plm.DbAccess
{
	public class QueryParameter
	{
		public bool IsMacro { get; set; } = false;
		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public bool IsUnicode { get; set; } = false;

		public QueryParameter(string name, object value, bool isMacro = false, bool isUnicode = false)
		{
			ParameterName = name;
			Value = value;
			IsMacro = isMacro;
			IsUnicode = isUnicode;
		}

		public DbType DbType { get; set; }

		public string ParameterName { get; set; }

		public object Value { get; set; }

		public string TableTypeName { get; set; }
	}
}

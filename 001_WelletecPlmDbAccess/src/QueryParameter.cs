using System.Data;

namespace Welletec.Plm.DbAccess
{
	/// <summary>
	/// Direction defaults to Input. Non-input parameters are accepted only by exec statements,
	/// whose results are copied back into Value after execution.
	/// </summary>
	public class QueryParameter
	{
		/// <summary>
		///   Gets or sets the database type of the parameter.
		/// </summary>
		/// <returns>
		///   A <see cref="T:System.Data.DbType" /> value.
		/// </returns>
		public DbType DbType { get; set; }

		/// <summary>
		///   Gets or sets the direction of the parameter.
		/// </summary>
		/// <returns>
		///   A <see cref="T:System.Data.ParameterDirection" /> value. The default value is <see cref="F:System.Data.ParameterDirection.Input" />.
		/// </returns>
		public ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		/// <summary>Initializes a new QueryParameter instance with the specified name and value.</summary>
		/// <param name="name">The name of the parameter to map.</param>
		/// <param name="value">An <see cref="T:System.Object" /> that is the value of the parameter.</param>
		/// <param name="isMacro">Устанавливает, что данный параметр является макроподстановочным полем.</param>
		/// <param name="isUnicode">Устанавливает, что значение параметра является строкой Unicode.</param>
		public QueryParameter(string name, object value, bool isMacro = false, bool isUnicode = false)
		{
			// DbType is not set here and stays at its enum default, AnsiString, unless the caller
			// sets it.
			this.ParameterName = name;
			this.Value = value;
			this.IsMacro = isMacro;
			this.IsUnicode = isUnicode;
		}

		/// <summary>
		///   Gets or sets a value that indicates that the parameter value is a macro field. This means that the value should be inlined in
		///   the SQL command text.
		/// </summary>
		/// <returns>
		///   <see langword="true" /> or <see langword="false" />.
		/// </returns>
		public bool IsMacro { get; set; }

		/// <summary>Gets or sets the name of the parameter.</summary>
		/// <returns>The name of the parameter.</returns>
		public string ParameterName { get; set; }

		/// <summary>Gets or sets the value of the parameter.</summary>
		/// <returns>An <see cref="T:System.Object" /> that is the value of the parameter.</returns>
		public object Value { get; set; }

		/// <summary>
		///   Gets or sets a value that indicates that the value of this parameter is unicode value.
		/// </summary>
		public bool IsUnicode { get; set; }

		/// <summary> Gets or sets table type name</summary>
		/// <value>Name of the table type.</value>
		public string TableTypeName { get; set; }
	}
}

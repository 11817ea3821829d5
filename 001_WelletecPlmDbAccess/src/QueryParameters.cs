/*
 * A collection of QueryParameter keyed by name with ordinal, case-insensitive matching, which
 * enumerates the parameters themselves. Add goes through Dictionary.Add, so a second name equal
 * ignoring case throws, and the indexer throws for a missing name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welletec.Plm.DbAccess
{
	public class QueryParameters : IEnumerable<QueryParameter>
	{
		public void Add(QueryParameter p)
		{
			this._parameters.Add(p.ParameterName, p);
		}

		public void Add(string name, DbType dbType, object value)
		{
			this.Add(new QueryParameter(name, value) { DbType = dbType });
		}

		public void Add(string name, DbType dbType, object value, bool isUnicode)
		{
			this.Add(new QueryParameter(name, value) { DbType = dbType, IsUnicode = isUnicode });
		}

		/// <summary>
		/// Output parameters start with a null value.
		/// </summary>
		public void Add(string name, ParameterDirection direction, DbType dbType)
		{
			this.Add(new QueryParameter(name, null) { DbType = dbType, Direction = direction });
		}

		private Dictionary<string, QueryParameter> _parameters = new Dictionary<string, QueryParameter>(StringComparer.OrdinalIgnoreCase);

		public bool ContainsKey(string key)
		{
			return this._parameters.ContainsKey(key);
		}

		public bool Remove(string key)
		{
			return this._parameters.Remove(key);
		}

		public bool TryGetValue(string key, out QueryParameter value)
		{
			return this._parameters.TryGetValue(key, out value);
		}

		public QueryParameter this[string key] => this._parameters[key];

		public void Clear()
		{
			this._parameters.Clear();
		}

		public IEnumerator<QueryParameter> GetEnumerator() => this._parameters.Values.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => this._parameters.Values.GetEnumerator();
	}
}

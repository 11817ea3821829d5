/*
 * Collection of query parameters keyed by name, ignoring case, so @Id and @ID are the same
 * parameter. Add throws when a name is already present, and the indexer throws for a missing name,
 * while TryGetValue does not. Enumeration yields the parameter objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welletec.Plm.DbAccess
{
	public class QueryParameters : IEnumerable<QueryParameter>
	{
		private readonly Dictionary<string, QueryParameter> _parameters =
			new Dictionary<string, QueryParameter>(StringComparer.OrdinalIgnoreCase);

		public void Add(QueryParameter p) => _parameters.Add(p.ParameterName, p);

		public void Add(string name, DbType dbType, object value)
			=> Add(new QueryParameter(name, value) {DbType = dbType});

		public void Add(string name, DbType dbType, object value, bool isUnicode)
			=> Add(new QueryParameter(name, value) {DbType = dbType, IsUnicode = isUnicode});

		/// <summary>
		/// Used for output parameters: the value starts as null and is filled in after execution.
		/// </summary>
		public void Add(string name, ParameterDirection direction, DbType dbType)
			=> Add(new QueryParameter(name, null, false) { DbType = dbType, Direction = direction });

		public bool ContainsKey(string key) => _parameters.ContainsKey(key);

		public bool Remove(string key) => _parameters.Remove(key);

		public bool TryGetValue(string key, out QueryParameter value) => _parameters.TryGetValue(key, out value);

		public QueryParameter this[string key] => _parameters[key];

		public void Clear() => _parameters.Clear();

		public IEnumerator<QueryParameter> GetEnumerator() => _parameters.Values.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _parameters.Values.GetEnumerator();
	}
}

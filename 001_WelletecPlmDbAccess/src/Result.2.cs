/*
 * Helpers that turn a query's result into a list, a single object, a DataTable, a row count or
 * nothing.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Welletec.Plm.DbAccess
{
	public static class Result
	{
		public static List<T> List<T>(IDbQuery<T> query) where T : class 
		{
			return query.ExecuteList();
		}

		public static T Single<T>(IDbQuery<T> query) where T : class 
		{
			// Single throws unless exactly one row; SingleOrDefault returns null when none and
			// throws when more than one.
			return query.ExecuteList().Single();
		}

		public static T SingleOrDefault<T>(IDbQuery<T> query) where T : class 
		{
			return query.ExecuteList().SingleOrDefault();
		}

		public static DataTable Table(IDbQuery query) 
		{
			return query.ExecuteReader(reader =>
			{
				// Constraints are off so keys or uniqueness read from the reader's schema cannot
				// reject loaded rows.
				var dataset = new DataSet {EnforceConstraints = false};
				var table = dataset.Tables.Add();
				table.Load(reader);
				// Revert ReadOnly column set after LoadTable call
				foreach (DataColumn c in table.Columns)
				{
					c.ReadOnly = false;
				}

				return table;
			});
		}

		public static object None(IDbQuery query) 
		{
			RowCount(query);
			return null;
		}

		/// <summary>
		/// Counts only the rows of the first result set; None uses it to run a query and drop its
		/// rows.
		/// </summary>
		public static int RowCount(IDbQuery query) 
		{
			return query.ExecuteReader(r =>
			{
				int count = 0;
				while (r.Read())
					++count;
				return count;
			});
		}
	}
}

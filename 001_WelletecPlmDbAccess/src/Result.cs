using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Welletec.Plm.DbAccess
{
	public static class Result
	{
		/// <summary>
		/// Выполняет запрос и выдает результат в виде списка объектов.
		/// <para><typeparamref name="T"/> - тип объекта списка.</para>
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><see cref="List{T}"/></returns>
		public static List<T> List<T>([JetBrains.Annotations.NotNull] IDbQuery<T> query) where T : class => query.ExecuteList();

		/// <summary>
		/// Выполняет запрос и выдает результат в виде объекта.
		/// <para><typeparamref name="T"/> - тип объекта результата.</para>
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><typeparamref name="T"/></returns>
		public static T Single<T>([JetBrains.Annotations.NotNull] IDbQuery<T> query) where T : class
		{
			// Throws when the query returns zero rows or more than one.
			return query.ExecuteList().Single();
		}

		/// <summary>
		/// Выполняет запрос и выдает результат в виде объекта.
		/// <para><typeparamref name="T"/> - тип объекта результата.</para>
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><typeparamref name="T"/></returns>
		public static T SingleOrDefault<T>([JetBrains.Annotations.NotNull] IDbQuery<T> query) where T : class
		{
			// Returns null on zero rows and throws on more than one.
			return query.ExecuteList().SingleOrDefault();
		}

		/// <summary>
		/// Выполняет запрос и выдает результат в виде <see cref="DataTable"/>
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><see cref="DataTable"/></returns>
		public static DataTable Table([JetBrains.Annotations.NotNull] IDbQuery query)
		{
			return query.ExecuteReader(reader =>
			{
				// Constraints are off so loading does not fail on the reader's keys or nulls;
				// columns are made writable so callers can edit the table.
				DataSet dataSet = new DataSet { EnforceConstraints = false };
				DataTable table = dataSet.Tables.Add();
				table.Load(reader);
				foreach (DataColumn column in table.Columns)
				{
					column.ReadOnly = false;
				}
				return table;
			});
		}

		/// <summary>
		/// Выполняет запрос без выдачи результата.
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><see langword="null"/></returns>
		public static object None(IDbQuery query)
		{
			// Rows are read and counted, then discarded.
			Result.RowCount(query);
			return null;
		}

		/// <summary>
		/// Выполняет запрос и выдает результат в виде количества строк.
		/// </summary>
		/// <param name="query"><see cref="IDbQuery"/></param>
		/// <returns><see cref="int"/></returns>
		public static int RowCount([JetBrains.Annotations.NotNull] IDbQuery query)
		{
			return query.ExecuteReader(r =>
			{
				int n = 0;
				// Counts rows of the current result set only.
				while (r.Read())
				{
					n++;
				}
				return n;
			});
		}
	}
}

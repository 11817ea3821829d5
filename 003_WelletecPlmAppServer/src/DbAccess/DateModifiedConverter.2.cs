/*
 * Adds a DateTime column to a query result table and fills each row with that row's source
 * timestamp converted to local time, changing the table in place and returning the same instance.
 */
using System;
using System.Data;
using Welletec.Plm.AppServer.Extensions;

namespace Welletec.Plm.AppServer.DbAccess
{
    
    public class DateModifiedConverter : IQueryResultConverter
	{
        const string _modifiedDateColumnName = "_MODIFIED";
        const string _utcDateColumnName = "_MODIFIED_UTC";

		protected string SourceColumnName { get; private set; }

		protected string DestColumnName { get; private set; }

        public DateModifiedConverter(string sourceColumnName = _utcDateColumnName, string destColumnName = _modifiedDateColumnName)
        {
            SourceColumnName = sourceColumnName;
            DestColumnName = destColumnName;
        }

        public DataTable ConvertTable(DataTable table)
        {
            var destColumn = table.Columns[SourceColumnName];
            var newColumn = table.DefColumn<DateTime>(DestColumnName);
            foreach (DataRow row in table.Rows)
            {
                // destColumn holds the source column despite its name; a DBNull source value makes
                // Field<DateTime> throw, and ToLocalTime treats Unspecified values as UTC.
                DateTime src = row.Field<DateTime>(destColumn);
                row[newColumn] = src.ToLocalTime();
            }

            return table;
        }
    }
}

/*
 * Rewrites a DataTable in place so that each row's destination column holds the source column's
 * timestamp converted to local time, and returns the same table instance; the column names default
 * to _MODIFIED_UTC and _MODIFIED.
 */
using Welletec.Plm.AppServer.Extensions;
using System;
using System.Data;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Класс конвертирует дату UTC из колонки "_MODIFIED_UTC" в локальное время и записывает в колонку "_MODIFIED"
    /// </summary>
    public class DateModifiedConverter : IQueryResultConverter
    {
        private const string _modifiedDateColumnName = "_MODIFIED";
        private const string _utcDateColumnName = "_MODIFIED_UTC";

        protected string SourceColumnName { get; private set; }

        protected string DestColumnName { get; private set; }


        public DateModifiedConverter(string sourceColumnName = _utcDateColumnName, string destColumnName = _modifiedDateColumnName)
        {
            this.SourceColumnName = sourceColumnName;
            this.DestColumnName = destColumnName;
        }

        public DataTable ConvertTable(DataTable table)
        {
            // The source column is looked up by name, while the destination column comes from
            // DefColumn typed as DateTime.
            var sourceColumn = table.Columns[SourceColumnName];
            var destColumn = table.DefColumn<DateTime>(DestColumnName);
            foreach (DataRow row in table.Rows)
            {
                // Field<DateTime> throws InvalidCastException on a DBNull value, so every row must
                // have a source timestamp.
                var v = row.Field<DateTime>(sourceColumn);
                // ToLocalTime treats a value of Unspecified kind as UTC, so values read without
                // kind information still shift by the local offset.
                row[destColumn] = v.ToLocalTime();
            }
            return table;
        }
    }
}

/*
 * Adds DataTable and DataRow helpers: DefColumn creates a typed column only when no column of that
 * name exists yet, and ConvertField with its As* wrappers turns a row cell into a typed value,
 * mapping DBNull to the type's default for nullable and reference types.
 */
using System;
using System.Data;

namespace Welletec.Plm.AppServer.Extensions
{
    public static class DataTableExtension
    {
        public static DataColumn DefColumn<T>(this DataTable table, string name, int maxLength = -1)
        {
            var idx = table.Columns.IndexOf(name);
            // An existing column is returned unchanged, even if its type differs from T or its
            // MaxLength differs from maxLength.
            if (idx >= 0)
            {
                var old = table.Columns[idx];
                return old;
            }

            var column = table.Columns.Add(name, typeof(T));
            if (typeof(T) == typeof(string))
            {
                // MaxLength is applied only to string columns, and the default of -1 leaves the
                // length unlimited.
                column.MaxLength = maxLength;
            }

            return column;
        }

        public static T ConvertField<T>(this DataRow row, string name)
        {
            var value = row[name];
            var type = typeof(T);
            // Nullable types: Nullable.GetUnderlyingType returns null if the argument type is not nullable
            var underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType is not null)
                return value == DBNull.Value ? default : (T)Convert.ChangeType(value, underlyingType);
            if (!type.IsValueType)
                return value == DBNull.Value ? default : (T)Convert.ChangeType(value, type);
            // A non-nullable value type has no DBNull check, so a DBNull cell reaches
            // Convert.ChangeType and throws instead of giving a default.
            return (T)Convert.ChangeType(value, type);
        }

        /// <summary>
        /// A DBNull cell becomes a null int?, and the ?? turns that into 0.
        /// </summary>
        public static int AsInteger(this DataRow row, string name) => row.ConvertField<int?>(name) ?? 0;

        public static string AsString(this DataRow row, string name, string defaultValue = "") => row.ConvertField<string>(name) ?? defaultValue;

        public static bool AsBoolean(this DataRow row, string name) => Convert.ToBoolean(row[name]);

    }
}

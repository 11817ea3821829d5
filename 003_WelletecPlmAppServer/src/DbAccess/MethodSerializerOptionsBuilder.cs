/*
 * Collects pack options for the result serializer by column name, through a fluent builder whose
 * calls each return the same instance. The map is created on first use with case-insensitive keys,
 * so it stays null when no call adds an entry.
 */
using Welletec.Plm.DataPacket;
using System;
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.DbAccess 
{
    public class MethodSerializerOptionsBuilder
    {
        public Dictionary<string, ColumnPackOptions> Options { get; private set; }

        public MethodSerializerOptionsBuilder Set(string columnName, bool? isLong = null, bool? isUnicode = null)
        {
            if (Options == null)
                Options = new Dictionary<string, Plm.DataPacket.ColumnPackOptions>(StringComparer.OrdinalIgnoreCase);

            // Repeated calls for one column merge and only the flags passed as non-null are
            // assigned, so Set("Name", isLong: true) followed by Set("NAME", isUnicode: true)
            // leaves one entry carrying both settings.
            if (Options.TryGetValue(columnName, out var o))
            {
                if (isLong.HasValue)
                    o.IsLong = isLong;
                if (isUnicode.HasValue)
                    o.IsUnicode = isUnicode;
            }
            else
            {
                Options.Add(columnName, new ColumnPackOptions(columnName, isLong, isUnicode));
            }

            return this;
        }

        public MethodSerializerOptionsBuilder SetLong(string column1)
        {
            return Set(column1, isLong: true);
        }

        public MethodSerializerOptionsBuilder SetLong(string column1, string column2)
        {
            return Set(column1, isLong: true).Set(column2, isLong: true);
        }

        public MethodSerializerOptionsBuilder SetLong(string column1, string column2, string column3)
        {
            return Set(column1, isLong: true).Set(column2, isLong: true).Set(column3, isLong: true);
        }

        /// <summary>
        /// With no names given, nothing is added and Options keeps its previous value, which may be
        /// null.
        /// </summary>
        public MethodSerializerOptionsBuilder SetLong(params string[] longColumnNames)
        {
            foreach (var c in longColumnNames)
            {
                Set(c, isLong: true);
            }
            return this;
        }

        public MethodSerializerOptionsBuilder SetGuid(params string[] columnNames)
        {
            if (Options == null)
                Options = new Dictionary<string, Plm.DataPacket.ColumnPackOptions>(StringComparer.OrdinalIgnoreCase);

            // Unlike Set, this uses Add, so a column already present under any casing makes it
            // throw ArgumentException.
            foreach (var c in columnNames)
            {
                Options.Add(c, new Plm.DataPacket.ColumnPackOptions(c, null, null) { ValueType = typeof(Guid)});
            }
            return this;
        }
    }
}

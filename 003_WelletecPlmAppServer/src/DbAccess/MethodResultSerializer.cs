/*
 * Turns query results into a TableResult payload in the format chosen by Format: a packed binary
 * dataset, an XML document with a fieldset and a rowset, or indented JSON. Object collections are
 * wrapped by EnumerableReader and tables by DataTableReader, and every public entry point ends in
 * SerializeReader(reader, options), which dispatches to one of the static writers.
 * MethodSerializerOptionsBuilder collects per-column packing options in a case-insensitive
 * dictionary. Callers fill it through a delegate passed to SerializeTable or SerializeReader. Each
 * writer reads the reader forward to its end, so a reader can be serialized only once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Xml;

using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;

using Newtonsoft.Json;

namespace Welletec.Plm.AppServer.DbAccess
{
    /// <summary>
    /// Options stays null until the first Set or SetGuid call, so a delegate that configures
    /// nothing produces null options.
    /// </summary>
    public class MethodSerializerOptionsBuilder
    {
        public Dictionary<string, ColumnPackOptions> Options { get; private set; }

        public MethodSerializerOptionsBuilder Set(string columnName, bool? isLong = null, bool? isUnicode = null)
        {
            if (Options == null)
                Options = new Dictionary<string, ColumnPackOptions>(StringComparer.OrdinalIgnoreCase);

            // For a column that is already present, only the flags actually passed are assigned,
            // so a later call with isUnicode alone does not pass a new IsLong value.
            if (Options.TryGetValue(columnName, out var opts))
            {
                if (isLong.HasValue)
                    opts.IsLong = isLong;

                if (isUnicode.HasValue)
                    opts.IsUnicode = isUnicode;
            }
            else
                Options.Add(columnName, new ColumnPackOptions(columnName, isLong, isUnicode));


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

        public MethodSerializerOptionsBuilder SetLong(params string[] longColumnNames)
        {
            foreach (var c in longColumnNames)
                Set(c, isLong: true);

            return this;
        }

        /// <summary>
        /// Add is used here instead of the merge in Set, so a name already registered (compared
        /// case-insensitively) makes this throw ArgumentException.
        /// </summary>
        public MethodSerializerOptionsBuilder SetGuid(params string[] columnNames)
        {
            if (Options == null)
                Options = new Dictionary<string, ColumnPackOptions>(StringComparer.OrdinalIgnoreCase);

            foreach (var c in columnNames)
                Options.Add(c, new ColumnPackOptions(c) { ValueType = typeof(Guid) });

            return this;
        }

    }

    public class MethodResultSerializer
    {
        public FormatSerializer Format { get; set; }

        /// <summary>
        /// Used by the binary and XML paths; the JSON path does not receive it.
        /// </summary>
        public bool IsUnicodeStrings { get; set; }

        public TableResult SerializeSingle<T>(T item)
        {
            return this.SerializeList(new[] { item });
        }

        /// <summary>
        /// The mapping delegate is handed to EnumerableReader.Create to shape the columns the
        /// reader exposes for T.
        /// </summary>
        public TableResult SerializeSingle<T>(T item, Func<TypeMapping<T>, TypeMapping<T>> mapping)
        {
            return this.SerializeList(new[] { item }, mapping);
        }

        public TableResult SerializeList<T>(IEnumerable<T> collection)
        {
            var reader = EnumerableReader.Create(collection);

            return SerializeReader(reader);
        }

        public TableResult SerializeList<T>(IEnumerable<T> collection, Func<TypeMapping<T>, TypeMapping<T>> mapping)
        {
            var reader = EnumerableReader.Create(collection, mapping);

            return SerializeReader(reader);
        }

        public TableResult SerializeTable(DataTable table, MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate = null)
        {
            return SerializeReader(new DataTableReader(table), optionsBuilderDelegate);
        }

        public TableResult SerializeReader(IDataReader reader)
        {
            // The cast picks the dictionary overload; a bare null would be ambiguous with the
            // delegate overload.
            return SerializeReader(reader, (IReadOnlyDictionary<string, ColumnPackOptions>)null);
        }

        public TableResult SerializeReader(IDataReader reader, MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate)
        {
            var optionsBuilder = new MethodSerializerOptionsBuilder();
            // A null delegate yields null options, as does a delegate that returns a builder on
            // which nothing was set.
            var options = optionsBuilderDelegate?.Invoke(optionsBuilder).Options;

            return SerializeReader(reader, options);
        }

        public TableResult SerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            switch (Format)
            {
                case FormatSerializer.Binary:
                    return new TableResult(BinarySerializeReader(reader, options, IsUnicodeStrings));

                case FormatSerializer.Xml:
                    return new TableResult(XmlSerializeReader(reader, options, IsUnicodeStrings));

                case FormatSerializer.Json:
                    return new TableResult(JsonSerializeReader(reader, options));

                // Any Format value other than the three handled above falls back to the binary
                // packet.
                default:
                    return new TableResult(BinarySerializeReader(reader, options, IsUnicodeStrings));
            }
        }

        #region static method


        public static byte[] BinarySerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options, bool isUnicodeStrings = false)
        {
            return MidasDatasetPacker.Pack(reader, options, isUnicodeStrings);
        }

        /// <summary>
        /// Reads each value by column name into a new dictionary; a repeated name in columns makes
        /// Add throw, so a reader with duplicate column names cannot be serialized by
        /// JsonSerialize.
        /// </summary>
        public static Dictionary<string, object> SerializeRow(IEnumerable<string> columns, IDataReader reader)
        {
            var row = new Dictionary<string, object>();
            foreach (var c in columns)
            {
                row.Add(c, reader[c]);
            }
            return row;
        }

        /// <summary>
        /// Column names are captured once before reading, and all rows are buffered in a list
        /// before anything is returned.
        /// </summary>
        public static IEnumerable<Dictionary<string, object>> JsonSerialize(IDataReader reader)
        {
            var rows = new List<Dictionary<string, object>>();
            var columns = new List<string>();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                columns.Add(reader.GetName(i));
            }
            while (reader.Read())
            {
                rows.Add(SerializeRow(columns, reader));
            }
            return rows;
        }

        public static string JsonSerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            var rows = JsonSerialize(reader);

            // The whole buffered row list becomes one indented JSON array of objects keyed by
            // column name.
            return JsonConvert.SerializeObject(rows, Newtonsoft.Json.Formatting.Indented);
        }

        public static string XmlSerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options, bool isUnicodeStrings = false)
        {
            var sb = new StringBuilder();

            using var xmlWriter = XmlWriter.Create(sb, new XmlWriterSettings() { Indent = true });

            // Maps each column ordinal to the provider's IsLong flag; if GetSchemaTable returns
            // null, the map is null and only the options can mark a string column as long.
            var columnIsLong = reader.GetSchemaTable()?
                .AsEnumerable()
                .ToDictionary(
                    row => row.Field<int>(System.Data.Common.SchemaTableColumn.ColumnOrdinal),
                    row => row.Field<bool>(System.Data.Common.SchemaTableColumn.IsLong)
                );

            // Attributes use positional names c0, c1, …, so column names that are not valid XML
            // names appear only as values of the Name attribute.
            var names = Enumerable.Range(0, reader.FieldCount).Select(x => $"c{x}").ToArray();
            // A column is treated as blob if its type is byte[], or if it is a string column
            // flagged long by the schema or by options. For example, a string column NOTE
            // registered with SetLong("NOTE") becomes blob, while an int column with IsLong set
            // stays int.
            var columIsBlob = Enumerable.Range(0, reader.FieldCount).Select(i => new {i, type = reader.GetFieldType(i) })
                .Select(a =>
                {
                    if (a.type == typeof(byte[]))
                        return true;

                    if (a.type == typeof(string))
                    {
                        if (columnIsLong?[a.i] == true)
                            return true;

                        return options?.GetValueOrDefault(reader.GetName(a.i))?.IsLong == true;
                    }

                    return false;
                })
                .ToArray();

            xmlWriter.WriteStartElement("ROOT");
            xmlWriter.WriteStartElement("fieldset");
            for (int i = 0; i < reader.FieldCount; i++)
            {
                xmlWriter.WriteStartElement("field");
                xmlWriter.WriteAttributeString("Id", names[i]);
                xmlWriter.WriteAttributeString("Name", reader.GetName(i));
                xmlWriter.WriteAttributeString("DataType", columIsBlob[i] ? "blob" : GetDataType(reader.GetFieldType(i)));
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("rowset");

            // A single buffer is reused for every row; GetValues overwrites it on each Read.
            var arr = new object[reader.FieldCount];

            while (reader.Read())
            {
                xmlWriter.WriteStartElement("row");

                reader.GetValues(arr);

                for (int i = 0; i < arr.Length; i++)
                {
                    var value = arr[i];

                    xmlWriter.WriteStartAttribute(names[i]);

                    // A null or DBNull value leaves the attribute empty, which makes it look the
                    // same as an empty string.
                    if (value != null && value != DBNull.Value)
                    {
                        if (columIsBlob[i])
                        {
                            // Long strings are encoded to bytes, as UTF-16 or with
                            // CurrentEncoding.Current, before Base64 output, so the reader of the
                            // XML must decode with the same encoding.
                            var bytes = (value is string strVal) ? GetEncoding(isUnicodeStrings).GetBytes(strVal) : (byte[])value;
                            xmlWriter.WriteBase64(bytes, 0, bytes.Length);
                        }
                        else
                        {
                            // Convert.ToString formats with the current culture, so dates and
                            // decimals depend on the thread culture.
                            xmlWriter.WriteString(Convert.ToString(value));
                        }
                    }
                    xmlWriter.WriteEndAttribute();
                }            
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            // Close flushes buffered output into the StringBuilder; reading sb before the flush
            // could return truncated XML.
            xmlWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Types not matched here, for example Char or Guid, fall through to "string".
        /// </summary>
        private static string GetDataType(Type type)
        {
            var typeCode = Type.GetTypeCode(type);

            switch (typeCode)
            {
                case TypeCode.String:
                    return "string";

                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return "int";

                case TypeCode.Boolean:
                    return "boolean";

                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return "float";

                case TypeCode.DateTime:
                    return "datetime";

                case TypeCode.Object:
                    if (type == typeof(byte[]))
                        return "blob";
                    break;
            }

            return "string";

        }

        private static Encoding GetEncoding(bool isUnicodeStrings)
        {
            // IsUnicodeStrings selects UTF-16; otherwise the value comes from
            // CurrentEncoding.Current.
            return isUnicodeStrings ? Encoding.Unicode : CurrentEncoding.Current;
        }

        #endregion
    }
}

/*
 * Turns tabular results (single objects, sequences, DataTables or open data readers) into a
 * TableResult. Every public entry point funnels into SerializeReader with an optional per-column
 * options map. SerializeReader picks binary, XML or JSON from the Format property. The XML and
 * JSON paths read the reader to its end, so such a reader can be serialized only once. Options
 * mark string columns as long: the XML path consults them, and the binary path passes them to the
 * packer.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Welletec.Plm.AppServer.DbAccess
{
    public class MethodResultSerializer
    {
        public bool UseXmlFormat { get; set; }
        public FormatSerializer Format { get; set; }

        /// <summary>
        /// Wraps the item in a one-element array so a single object goes through the list path and
        /// yields a one-row result.
        /// </summary>
        public TableResult SerializeSingle<T>(T item)
        {
            return SerializeList(new[] { item });
        }

        public TableResult SerializeSingle<T>(T item, Func<TypeMapping<T>, TypeMapping<T>> mapping)
        {
            return SerializeList(new[] { item }, mapping);
        }

        public TableResult SerializeList<T>(IEnumerable<T> collection)
        {
            return SerializeReader(EnumerableReader.Create(collection));
        }

        public TableResult SerializeList<T>(IEnumerable<T> collection, Func<TypeMapping<T>, TypeMapping<T>> mapping)
        {
            return SerializeReader(EnumerableReader.Create(collection, mapping));
        }

        public TableResult SerializeTable(DataTable table, MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate = null)
        {
            return SerializeReader(new DataTableReader(table), optionsBuilderDelegate);
        }

        public TableResult SerializeReader(IDataReader reader)
        {
            // The cast selects the dictionary overload, since a bare null would be ambiguous
            // between it and the delegate overload.
            return SerializeReader(reader, (IReadOnlyDictionary<string, ColumnPackOptions>)null);
        }

        public TableResult SerializeReader(IDataReader reader, MethodSerializerOptionsBuilderDelegate optionsBuilderDelegate)
        {
            // With no delegate, options stays null; a builder on which nothing was set also yields
            // null, because its Options map is only created on the first Set or SetGuid.
            var options = optionsBuilderDelegate?.Invoke(new MethodSerializerOptionsBuilder()).Options;
            return SerializeReader(reader, options);
        }

        public TableResult SerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            TableResult result = null;
            // Any Format value outside the three listed cases falls back to binary packing.
            switch (Format)
            {
                case FormatSerializer.Binary:
                    result = new TableResult(BinarySerializeReader(reader, options));
                    break;
                case FormatSerializer.Xml:
                    result = new TableResult(XmlSerializeReader(reader, options));
                    break;
                case FormatSerializer.Json:
                    result = new TableResult(JsonSerializeReader(reader, options));
                    break;
                default:
                    result = new TableResult(BinarySerializeReader(reader, options));
                    break;
            }
            
            return result;
        }

        public static byte[] BinarySerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            return MidasDatasetPacker.Pack(reader, options);
        }

        public static Dictionary<string, object> SerializeRow(IEnumerable<string> columns, IDataReader reader)
        {
            var dict = new Dictionary<string, object>();
            foreach (var c in columns)
            {
                // Each value is looked up by column name and DBNull values are kept as they are; a
                // repeated column name makes Add throw ArgumentException.
                dict.Add(c, reader[c]);
            }
            return dict;
        }

        public static IEnumerable<Dictionary<string, object>> JsonSerialize(IDataReader reader)
        {
            var result = new List<Dictionary<string, object>>();
            var columns = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                columns.Add(reader.GetName(i));
            }
            // All rows are buffered in memory before returning, and the reader is left past its
            // last row.
            while (reader.Read())
            {
                result.Add(SerializeRow(columns, reader));
            }
            return result;
        }

        public static string JsonSerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            var data = JsonSerialize(reader);
            return JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
        }

        public static string XmlSerializeReader(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options)
        {
            var sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings
            {
                Indent = true,
            }))
            {
                // Maps each column ordinal to the schema's IsLong flag; a reader with no schema
                // table leaves the map null, and then only options can mark a string column long.
                var columnIsLong = reader.GetSchemaTable()?.AsEnumerable().ToDictionary(
                        row => row.Field<int>(SchemaTableColumn.ColumnOrdinal),
                        row => row.Field<bool>(SchemaTableColumn.IsLong)
                    );
                // Attribute ids are positional, so three columns give c0, c1 and c2; row
                // attributes are valid XML names whatever the column names are.
                var ids = Enumerable.Range(0, reader.FieldCount).Select(x => "c" + x).ToArray();
                // A column is long when its type is byte[], or when it is a string flagged long by
                // the schema or by the options entry found under its name. For example, a string
                // column whose options entry has IsLong true is treated as long even when the
                // schema flag is false.
                var isLong = Enumerable.Range(0, reader.FieldCount)
                    .Select(i => new { i, type = reader.GetFieldType(i) })
                    .Select(a =>
                    {
                        if (a.type == typeof(byte[]))
                            return true;
                        if (a.type == typeof(string))
                            return (columnIsLong?[a.i] ?? false) || (options?.GetValueOrDefault(reader.GetName(a.i))?.IsLong == true);
                        return false;
                    })
                    .ToArray();

                writer.WriteStartElement("ROOT");

                // Write Columns
                writer.WriteStartElement("fieldset");
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    writer.WriteStartElement("field");
                    writer.WriteAttributeString("Id", ids[i]);
                    writer.WriteAttributeString("Name", reader.GetName(i));
                    // Long columns are typed blob, matching the Base64 text written for them in
                    // the rows; other columns take their type from GetDataType.
                    writer.WriteAttributeString("DataType", isLong[i] ? "blob" : GetDataType(reader.GetFieldType(i)));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement(); //fieldset

                // Write Rows
                writer.WriteStartElement("rowset");
                // One buffer is reused for every row; GetValues overwrites every slot on each call
                // because the buffer length equals FieldCount.
                var values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    writer.WriteStartElement("row");
                    reader.GetValues(values);
                    for (int i = 0; i < values.Length; i++)
                    {
                        var value = values[i];
                        writer.WriteStartAttribute(ids[i]);
                        // Null and DBNull still produce the attribute, but with an empty value.
                        if (value != null && value != DBNull.Value)
                        {
                            if (isLong[i])
                            {
                                // Long strings are turned into bytes with Common.CurrentEncoding
                                // before Base64, so consumers must decode them with the same
                                // encoding.
                                var bytes = value is string
                                    ? Common.CurrentEncoding.GetBytes((string)value)
                                    : (byte[])value;
                                    
                                writer.WriteBase64(bytes, 0, bytes.Length);
                            }
                            else
                            { 
                                // Convert.ToString uses the current culture, so numbers and dates
                                // follow the server's regional settings.
                                writer.WriteString(Convert.ToString(value));
                            }
                        }
                        writer.WriteEndAttribute();
                    }
                    writer.WriteEndElement();//row
                }
                writer.WriteEndElement(); // rowset

                writer.WriteEndElement();//ROOT
            }
            // The using block has already disposed, and so flushed, the writer; reading the
            // builder inside the block could miss buffered output.
            return sb.ToString();
        }

        private static string GetDataType(Type type)
        {
            // Every integer width maps to int, and every floating or decimal type maps to float;
            // types with no matching case, such as Guid, fall through to string.
            var code = Type.GetTypeCode(type);
            switch (code)
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return "int";
                case TypeCode.String:
                    return "string";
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

    }
}

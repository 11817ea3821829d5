/*
 * Streams rows from a data reader into a PostgreSQL table using a binary COPY. It builds the COPY
 * statement from the destination names, resolves the source ordinals once, and then writes each
 * row field by field. Each field is converted according to the column's DbType, so that type, not
 * the runtime type of the value, decides what is written. The session's connection must be an open
 * Npgsql connection.
 */
namespace Welletec.Plm.DbAccess
{
    using System;
    using System.Data;
    using System.Linq;
    using Npgsql;

    internal class PostgreSqlBulkLoader : DbBulkLoader
    {
        public PostgreSqlBulkLoader(DbSession session)
            : base(session)
        {
        }

        protected override void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
        {
            // Table and column names are inserted as given, without quoting. For example, table t
            // with columns Name and Id gives COPY t (Name, Id) FROM STDIN (FORMAT BINARY).
            var query = "COPY " + destinationTable + " (" + string.Join(", ", mapping.Select(x => x.Destination)) + ") FROM STDIN (FORMAT BINARY)";
            using (var writer = ((NpgsqlConnection)this.DbSession.DbConnection).BeginBinaryImport(query))
            {
                // Source ordinals are looked up once; an unknown source name throws before any row
                // is written.
                var ordinals = mapping.Select(x => source.GetOrdinal(x.Source)).ToArray();
                // Sized to the reader's full field count and reused for every row, so unmapped
                // fields are read but ignored.
                var sourceValues = new object[source.FieldCount];
                while (source.Read())
                {
                    writer.StartRow();
                    source.GetValues(sourceValues);
                    for (var i = 0; i < mapping.Length; i++)
                    {
                        var m = mapping[i];
                        var value = sourceValues[ordinals[i]];
                        // Both a null reference and DBNull are written as SQL NULL, whatever the
                        // column type.
                        if (value == null || value == DBNull.Value)
                        {
                            writer.WriteNull();
                        }
                        else
                        {
                            switch (m.DbType)
                            {
                                case DbType.AnsiString:
                                case DbType.String:
                                    // Any value is turned into text, so for example a number 5 in
                                    // a string column is written as "5".
                                    writer.Write(Convert.ToString(value));
                                    break;
                                case DbType.Binary:
                                    // Binary values must already be byte arrays; any other type
                                    // throws on the cast.
                                    writer.Write((byte[])value);
                                    break;
                                case DbType.Byte:
                                    writer.Write(value is byte ? (byte)value : Convert.ToByte(value));
                                    break;
                                case DbType.Boolean:
                                    writer.Write(value is bool ? (bool)value : Convert.ToBoolean(value));
                                    break;
                                case DbType.DateTime:
                                    writer.Write(value is DateTime ? (DateTime)value : Convert.ToDateTime(value));
                                    break;
                                case DbType.Decimal:
                                    writer.Write(value is decimal ? (decimal)value : Convert.ToDecimal(value));
                                    break;
                                case DbType.Double:
                                    writer.Write(value is double ? (double)value : Convert.ToDouble(value));
                                    break;
                                case DbType.Guid:
                                    // Values that are not already Guids are parsed from their
                                    // string form, so a malformed string throws.
                                    writer.Write(value is Guid ? (Guid)value : Guid.Parse(value.ToString()));
                                    break;
                                case DbType.Int16:
                                    writer.Write(value is short ? (short)value : Convert.ToInt16(value));
                                    break;
                                case DbType.Int32:
                                    writer.Write(value is int ? (int)value : Convert.ToInt32(value));
                                    break;
                                case DbType.Int64:
                                    writer.Write(value is long ? (long)value : Convert.ToInt64(value));
                                    break;
                                case DbType.Single:
                                    writer.Write(value is float ? (float)value : Convert.ToSingle(value));
                                    break;
                                case DbType.UInt16:
                                    writer.Write(value is ushort ? (ushort)value : Convert.ToUInt16(value));
                                    break;
                                case DbType.UInt32:
                                    writer.Write(value is uint ? (uint)value : Convert.ToUInt32(value));
                                    break;
                                case DbType.UInt64:
                                    writer.Write(value is ulong ? (ulong)value : Convert.ToUInt64(value));
                                    break;
                                default:
                                    // An unsupported type throws in the middle of the import,
                                    // before Complete is reached.
                                    throw new NotSupportedException($"Field type {m.DbType} is not supported");
                            }
                        }
                    }
                }

                // Without this call, disposing the importer cancels the COPY and none of the rows
                // are kept.
                writer.Complete();
            }
        }
    }
}

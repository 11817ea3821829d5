/*
 * Streams rows from an IDataReader into a PostgreSQL table using Npgsql's binary COPY. The mapping
 * array fixes both the COPY column list and the order in which each row's values are written. Each
 * column's DbType picks the typed Write overload that encodes the value. Null or DBNull values
 * become SQL NULL; other values are unboxed when already of the expected type and converted
 * otherwise.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

using Npgsql;

namespace Welletec.Plm.DbAccess
{
    internal class PostgreSqlBulkLoader : DbBulkLoader
	{
		public PostgreSqlBulkLoader(DbSession session)
            :base(session)
        {
        }

        protected override void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
        {
            var destination = string.Join(", ", mapping.Select(x => x.Destination));
            // The column list follows mapping order, which is also the order values are written
            // for each row.
            var copyStatementText = $"COPY {destinationTable} ({destination}) FROM STDIN (FORMAT BINARY)";

            // The session's connection must already be an open NpgsqlConnection; if the writer is
            // disposed without Complete, the import is cancelled.
            using var writer = ((NpgsqlConnection)DbSession.DbConnection).BeginBinaryImport(copyStatementText);
            // Reader ordinals are resolved once by source name rather than on every row.
            var ordinals = mapping.Select(x => source.GetOrdinal(x.Source)).ToArray();
            // One buffer, sized to all reader fields including unmapped ones, is reused for every
            // row.
            var rowValues = new object[source.FieldCount];
            while (source.Read())
            {
                writer.StartRow();
                source.GetValues(rowValues);
                for (var i = 0; i < mapping.Length; i++)
                {
                    var column = mapping[i];
                    var value = rowValues[ordinals[i]];

                    if (value == null || value == DBNull.Value)
                    {
                        writer.WriteNull();
                        continue;
                    }

                    switch (column.DbType)
                    {
                        case DbType.AnsiString:
                        case DbType.String:
                            writer.Write(Convert.ToString(value));
                            break;
                        case DbType.Binary:
                            writer.Write((byte[])value);
                            break;
                        case DbType.Byte:
                            // Convert throws for out-of-range values, such as 300 for Byte, and
                            // for incompatible types.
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
                            // Guids supplied as other types are parsed from their string form.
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
                            // Any other DbType, such as Date or DateTimeOffset, stops the load
                            // with NotSupportedException.
                            throw new NotSupportedException($"Field type {column.DbType} is not supported");
                    }
                }
            }

            // Complete commits the imported rows. An exception earlier leaves it uncalled, so
            // nothing from this load is kept.
            writer.Complete();
        }
    }
}

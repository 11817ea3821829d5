/*
 * Bulk-loads rows from an IDataReader into a PostgreSQL table using COPY ... FROM STDIN in CSV
 * format, writing each row as text through the writer Npgsql returns from BeginTextImport. The
 * mapping decides which source columns go into which destination columns, and in what order. Null
 * is written as an unquoted N, strings are quoted, byte arrays are written as \x hex, dates get a
 * fixed pattern and other values use invariant culture.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Welletec.Plm.Common;
using Npgsql;

namespace Welletec.Plm.DbAccess
{
	internal class PostgreSqlTextBulkLoader : DbBulkLoader
	{
		public PostgreSqlTextBulkLoader(DbSession session) : base(session)
		{
		}

		protected override void LoadInternal(IDataReader source, string destinationTable, BulkLoaderColumnMapping[] mapping)
		{
			// NULL 'N' pairs with the unquoted N written for null values; strings are always
			// quoted, so a string "N" is still loaded as text.
			var copyCmd = $"COPY {destinationTable} ({String.Join(", ", mapping.Select(x => x.Destination))}) FROM STDIN " +
				"(FORMAT CSV, NULL 'N')";
			using (var writer = ((NpgsqlConnection)DbSession.DbConnection).BeginTextImport(copyCmd))
			{
				char[] charBuffer = null;
				// Source ordinals are resolved once, in mapping order, so each row is read by
				// index.
				var columnIndexes = mapping.Select(x => source.GetOrdinal(x.Source)).ToArray();

				var data = new object[source.FieldCount];
				while (source.Read())
				{
					source.GetValues(data);
					for (int i = 0; i < mapping.Length; i++)
					{
						var value = data[columnIndexes[i]];
						if (i > 0)
							writer.Write(',');
						switch (value)
						{
							case null:
							case DBNull _:
								writer.Write('N');
								break;
							case DateTime date:
								writer.Write(date.ToString("yyyy.MM.dd HH:mm:ss.ffffff"));
								break;
							case string str:
								writer.Write('"');
								WriteString(writer, str);
								writer.Write('"');
								break;
							case byte[] bytes:
								// The \x prefix selects PostgreSQL's hex input format for bytea.
								writer.Write("\\x");
								if (charBuffer == null)
									charBuffer = new char[10000];
								WriteHex(writer, bytes, charBuffer);
								break;
							default:
								writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
								break;
						}
					}

					writer.WriteLine();
				}
			}
		}

		private static void WriteString(TextWriter writer, string s)
		{
			foreach (var c in s)
			{
				// NUL characters are dropped, since PostgreSQL text values cannot hold them.
				if (c == '\0')
					continue;

				// Writing a second quote doubles it, which is how CSV escapes a quote inside a
				// quoted field.
				if (c == '\"')
					writer.Write('\"');

				writer.Write(c);
			}
		}

		private static void WriteHex(TextWriter writer, byte[] bytes, char[] charBuffer)
		{
			// Each chunk takes half the buffer's length in bytes, as one byte needs two hex chars:
			// with a 10000-char buffer, 12000 bytes go out as 5000, 5000 and 2000.
			var count = (charBuffer.Length / 2);
			for (int i = 0; i < bytes.Length;)
			{
				var currentChunkSize = Math.Min(bytes.Length - i, count);
				var charCount = HexEncoder.Encode(bytes, i, currentChunkSize, charBuffer);
				writer.Write(charBuffer, 0, charCount);
				i += currentChunkSize;
			}
		}
	}
}

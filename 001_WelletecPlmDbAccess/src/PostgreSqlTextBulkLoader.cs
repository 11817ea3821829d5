/*
 * Loads rows from an IDataReader into a table through PostgreSQL COPY in CSV text format, using
 * Npgsql's text import writer. Each source row becomes one line with the mapped columns in mapping
 * order. Null is written as unquoted N, the NULL marker named in the command; strings are
 * double-quoted, so a string "N" is not read as null. Byte arrays are written as \x hex, DateTime
 * in one fixed format, and other values with invariant culture.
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
			string sql = "COPY " + destinationTable + " (" + string.Join(", ", mapping.Select(x => x.Destination)) + ") FROM STDIN (FORMAT CSV, NULL 'N')";
			using (TextWriter writer = ((NpgsqlConnection)DbSession.DbConnection).BeginTextImport(sql))
			{
				char[] charBuffer = null;

				// Ordinals are resolved once, before any row is read.
				int[] sourceOrdinals = mapping.Select(x => source.GetOrdinal(x.Source)).ToArray();
				object[] sourceValues = new object[source.FieldCount];

				while (source.Read())
				{
					source.GetValues(sourceValues);
					for (int i = 0; i < mapping.Length; i++)
					{
						object value = sourceValues[sourceOrdinals[i]];
						if (i > 0) writer.Write(',');

						if (value == null || value is DBNull)
						{
							writer.Write('N');
							continue;
						}

						if (value is DateTime dt)
						{
							writer.Write(dt.ToString("yyyy.MM.dd HH:mm:ss.ffffff"));
							continue;
						}

						if (value is string str)
						{
							writer.Write('"');
							WriteString(writer, str);
							writer.Write('"');
							continue;
						}

						if (value is byte[] bytes)
						{
							writer.Write("\\x");
							// The hex buffer is created on the first byte array and reused for
							// later ones.
							if (charBuffer == null) charBuffer = new char[10000];
							WriteHex(writer, bytes, charBuffer);
							continue;
						}

						writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
					}

					writer.WriteLine();
				}
			}
		}

		private static void WriteString(TextWriter writer, string s)
		{
			foreach (char ch in s)
			{
				// NUL chars are dropped, and each quote is doubled to keep it inside the CSV
				// field.
				if (ch == '\0')
				{
					continue;
				}
				if (ch == '"')
				{
					writer.Write('"');
				}
				writer.Write(ch);
			}
		}

		private static void WriteHex(TextWriter writer, byte[] bytes, char[] charBuffer)
		{
			int pos = 0;
			while (pos < bytes.Length)
			{
				// Half the buffer length leaves two chars per byte, so a 10000-char buffer encodes
				// 12000 bytes as 5000, 5000 and 2000.
				int count = Math.Min(bytes.Length - pos, charBuffer.Length / 2);
				int charsWritten = HexEncoder.Encode(bytes, pos, count, charBuffer);
				writer.Write(charBuffer, 0, charsWritten);
				pos += count;
			}
		}
	}
}

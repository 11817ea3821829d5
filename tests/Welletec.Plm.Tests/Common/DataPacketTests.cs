/*
 * Round-trips a DataTable through the Midas dataset packer and back. A table with one column per
 * supported type is packed into a data packet, read by DataPacketReader and mapped by DbMapper
 * onto Row, whose properties pick their columns by attribute name. Per-column ColumnPackOptions
 * change how single columns are stored. A second row of nulls checks that DBNull reaches each
 * mapped property as null.
 */
using System.Data;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DataPacket;
using Xunit;

namespace Welletec.Plm.Tests.Common;

public class DataPacketTests
{
   /// <summary>
   /// All value types here are nullable, so the all-DBNull row can map to a Row equal to new Row().
   /// </summary>
   public class Row
   {
      [Column("_INT")] public int? Int { get; set; }
      [Column("_LONG")] public long? Long { get; set; }
      [Column("_SHORT")] public short? Short { get; set; }
      [Column("_BYTE")] public byte? Byte { get; set; }
      [Column("_BOOL")] public bool? Bool { get; set; }
      [Column("_DECIMAL")] public decimal? Decimal { get; set; }
      [Column("_DOUBLE")] public double? Double { get; set; }
      [Column("_FLOAT")] public float? Float { get; set; }
      [Column("_TEXT")] public string Text { get; set; }
      [ColumnNullable("_MEMO")] public string Memo { get; set; }
      [Column("_DATE")] public DateTime? Date { get; set; }
      [Column("_GUID")] public Guid? Guid { get; set; }
      /// <summary>
      /// The table stores this column as a string; the pack option below declares its value type as
      /// Guid, so it can map to Guid? here.
      /// </summary>
      [Column("_GUID_TEXT")] public Guid? GuidText { get; set; }
      [Column("_BYTES")] public byte[] Bytes { get; set; }
   }

   [Fact]
   public void Table_with_every_type_and_nulls_round_trips()
   {
      var guid = Guid.NewGuid();
      // Values sit at or near type limits: long.MaxValue, byte 255, a short of 300 that does not
      // fit a byte, a double beyond float range, a leap-day date with milliseconds, and Cyrillic
      // text for the Unicode string path.
      var expected = new Row
      {
         Int = -5, Long = long.MaxValue, Short = 300, Byte = 255, Bool = true, Decimal = 12.345m, Double = 1.5e300,
         Float = 2.25f, Text = "Привет", Memo = "long text", Date = new DateTime(2024, 2, 29, 13, 14, 15, 16),
         Guid = guid, GuidText = guid, Bytes = new byte[] { 0, 1, 254 },
      };
      var table = new DataTable();
      // Column order must match the argument order of Rows.Add below, because values are assigned
      // by position.
      foreach (var (name, type) in new[] { ("_INT", typeof(int)), ("_LONG", typeof(long)), ("_SHORT", typeof(short)), ("_BYTE", typeof(byte)),
                  ("_BOOL", typeof(bool)), ("_DECIMAL", typeof(decimal)), ("_DOUBLE", typeof(double)), ("_FLOAT", typeof(float)),
                  ("_TEXT", typeof(string)), ("_MEMO", typeof(string)), ("_DATE", typeof(DateTime)), ("_GUID", typeof(Guid)),
                  ("_GUID_TEXT", typeof(string)), ("_BYTES", typeof(byte[])) })
         table.Columns.Add(name, type);
      table.Rows.Add(expected.Int, expected.Long, expected.Short, expected.Byte, expected.Bool, expected.Decimal, expected.Double,
         expected.Float, expected.Text, expected.Memo, expected.Date, guid, guid.ToString(), expected.Bytes);
      // Builds one DBNull per column from the column collection, so this row keeps up with the
      // column list.
      table.Rows.Add(table.Columns.Cast<DataColumn>().Select(_ => (object)DBNull.Value).ToArray());
      // The pack options are keyed by column name. _MEMO is packed as a long non-Unicode string
      // while other strings follow isUnicodeStrings. _GUID_TEXT is written as a Guid even though
      // its table column is a string.
      var options = new Dictionary<string, ColumnPackOptions>
      {
         ["_MEMO"] = new("_MEMO", isLong: true, isUnicode: false),
         ["_GUID_TEXT"] = new("_GUID_TEXT") { ValueType = typeof(Guid) },
      };

      using var reader = new DataPacketReader(MidasDatasetPacker.Pack(new DataTableReader(table), options, isUnicodeStrings: true));
      var rows = DbMapper.MapToList<Row>(reader);

      // Strict equivalence compares both rows property by property, including every null of the
      // second row.
      Assert.Equivalent(new[] { expected, new Row() }, rows, strict: true);
   }
}

/*
 * Turns an IDataReader into one packet. It first settles each column's packed type and flags. It
 * then writes every row into a memory buffer while tracking the longest text or binary value. Only
 * after that does it write the header, whose sizes need that maximum, followed by the buffered
 * rows.
 */
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace Welletec.Plm.DataPacket;

/// <summary> Packs the rows of a reader into a data packet (see <see cref="PacketFormat"/>). </summary>
public static class MidasDatasetPacker
{
   /// <param name="options"> Per-column settings by column name; they override the reader's schema and isUnicodeStrings. </param>
   /// <param name="isUnicodeStrings"> Whether text columns without their own setting are Unicode. </param>
   public static byte[] Pack(IDataReader reader, IReadOnlyDictionary<string, ColumnPackOptions> options = null, bool isUnicodeStrings = false)
   {
      int count = reader.FieldCount;
      var schemaLong = new bool[count];
      var schema = reader.GetSchemaTable();
      // Schema flags are used only when the schema table has an IsLong column; the is-true test
      // turns DBNull or false into false.
      if (schema != null && schema.Columns.Contains(SchemaTableColumn.IsLong))
      {
         foreach (DataRow row in schema.Rows)
            schemaLong[(int)row[SchemaTableColumn.ColumnOrdinal]] = row[SchemaTableColumn.IsLong] is true;
      }

      var types = new Type[count];
      var flags = new byte[count];
      var sizes = new int[count];
      for (int i = 0; i < count; i++)
      {
         var option = options?.GetValueOrDefault(reader.GetName(i));
         // A type not in PacketFormat.Types gets code 0 and is packed as string text; a TimeSpan
         // column, for example, becomes text.
         types[i] = PacketFormat.Types[PacketFormat.Code(option?.ValueType ?? reader.GetFieldType(i))];
         // An option's IsLong wins when it is set; otherwise schema IsLong or a byte[] column
         // marks the column long.
         if (option?.IsLong ?? (schemaLong[i] || types[i] == typeof(byte[])))
            flags[i] |= PacketFormat.FlagLong;
         // Unicode applies only to string columns, taken from the option or else from
         // isUnicodeStrings.
         if (types[i] == typeof(string) && (option?.IsUnicode ?? isUnicodeStrings))
            flags[i] |= PacketFormat.FlagUnicode;
      }

      var rows = new MemoryStream();
      // leaveOpen keeps the MemoryStream usable after the writer is disposed and flushed.
      using (var writer = new BinaryWriter(rows, Encoding.UTF8, true))
      {
         while (reader.Read())
         {
            // Each row starts with marker 1; the 0 written after the loop is the terminator the
            // reader stops at.
            writer.Write((byte)1);
            for (int i = 0; i < count; i++)
            {
               var value = reader.GetValue(i);
               if (value == null || value == DBNull.Value)
               {
                  writer.Write((byte)0);
                  continue;
               }
               writer.Write((byte)1);
               // Sizes keep the maximum across rows: text lengths 3, 10 and 7 leave 10.
               sizes[i] = Math.Max(sizes[i], WriteValue(writer, types[i], value, (flags[i] & PacketFormat.FlagUnicode) != 0));
            }
         }
         writer.Write((byte)0);
      }

      var packet = new MemoryStream();
      using (var writer = new BinaryWriter(packet, Encoding.UTF8, true))
      {
         writer.Write(Encoding.ASCII.GetBytes(PacketFormat.Magic));
         writer.Write(PacketFormat.Version);
         writer.Write(count);
         for (int i = 0; i < count; i++)
         {
            writer.Write(reader.GetName(i));
            writer.Write(PacketFormat.Code(types[i]));
            writer.Write(sizes[i]);
            writer.Write(flags[i]);
         }
         // GetBuffer avoids a copy, but its array may be longer than the data, so only rows.Length
         // bytes are written.
         writer.Write(rows.GetBuffer(), 0, (int)rows.Length);
      }

      return packet.ToArray();
   }

   /// <summary> Writes one non-null value; returns its length for text and binary, else 0. </summary>
   private static int WriteValue(BinaryWriter writer, Type type, object value, bool unicode)
   {
      var ci = CultureInfo.InvariantCulture;
      if (type == typeof(string))
      {
         var text = Convert.ToString(value, ci);
         var bytes = (unicode ? Encoding.Unicode : Encoding.UTF8).GetBytes(text);
         writer.Write(bytes.Length);
         writer.Write(bytes);
         // The size counts characters of the text, not encoded bytes: "äb" is 3 bytes in UTF-8 but
         // size 2.
         return text.Length;
      }
      if (type == typeof(byte[]))
      {
         var data = (byte[])value;
         writer.Write(data.Length);
         writer.Write(data);
         return data.Length;
      }
      if (type == typeof(Guid))
         writer.Write((value is Guid g ? g : Guid.Parse(value.ToString())).ToByteArray());
      else if (type == typeof(DateTime))
         writer.Write(Convert.ToDateTime(value, ci).ToBinary());
      else if (type == typeof(bool))
         writer.Write(Convert.ToBoolean(value, ci));
      else if (type == typeof(byte))
         writer.Write(Convert.ToByte(value, ci));
      else if (type == typeof(short))
         writer.Write(Convert.ToInt16(value, ci));
      else if (type == typeof(int))
         writer.Write(Convert.ToInt32(value, ci));
      else if (type == typeof(long))
         writer.Write(Convert.ToInt64(value, ci));
      else if (type == typeof(float))
         writer.Write(Convert.ToSingle(value, ci));
      else if (type == typeof(double))
         writer.Write(Convert.ToDouble(value, ci));
      else
         writer.Write(Convert.ToDecimal(value, ci));
      return 0;
   }
}

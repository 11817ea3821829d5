/*
 * Reads back a packet that MidasDatasetPacker wrote. The constructor chain parses the header
 * first, then ValuesReader pulls rows through ReadRow, which decodes each value using the column
 * type and flags from that header. One BinaryReader serves both the header and the rows, so rows
 * are read strictly in order from where the header ended.
 */
using System.Text;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.DataPacket;

/// <summary> Reads the rows of a data packet made by <see cref="MidasDatasetPacker"/>. </summary>
public class DataPacketReader : ValuesReader
{
   private readonly BinaryReader _reader;
   private readonly Type[] _types;
   private readonly byte[] _flags;
   private readonly int[] _sizes;
   private bool _atEnd;

   public DataPacketReader(object data) : this((byte[])data)
   {
   }

   public DataPacketReader(byte[] data) : this(new BinaryReader(new MemoryStream(data), Encoding.UTF8))
   {
   }

   /// <summary>
   /// ReadHeader runs as a constructor argument, before the base constructor, so ValuesReader gets
   /// the column names and types and the stream is left at the first row.
   /// </summary>
   private DataPacketReader(BinaryReader reader) : this(reader, ReadHeader(reader))
   {
   }

   private DataPacketReader(BinaryReader reader, (string[] Names, Type[] Types, int[] Sizes, byte[] Flags) header)
      : base(header.Names, header.Types)
   {
      _reader = reader;
      _types = header.Types;
      _sizes = header.Sizes;
      _flags = header.Flags;
   }

   private static (string[], Type[], int[], byte[]) ReadHeader(BinaryReader reader)
   {
      // The packet must start with the four ASCII magic bytes and the exact version byte;
      // otherwise nothing more is read.
      if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != PacketFormat.Magic || reader.ReadByte() != PacketFormat.Version)
         throw new InvalidDataException("Not a data packet.");
      int count = reader.ReadInt32();
      var names = new string[count];
      var types = new Type[count];
      var sizes = new int[count];
      var flags = new byte[count];
      for (int i = 0; i < count; i++)
      {
         // ReadString matches BinaryWriter.Write(string), a length-prefixed UTF-8 name.
         names[i] = reader.ReadString();
         types[i] = PacketFormat.Types[reader.ReadByte()];
         sizes[i] = reader.ReadInt32();
         flags[i] = reader.ReadByte();
      }
      return (names, types, sizes, flags);
   }

   protected override bool IsLong(int ordinal) => (_flags[ordinal] & PacketFormat.FlagLong) != 0;

   protected override int ColumnSize(int ordinal) => _sizes[ordinal];

   protected override bool ReadRow(object[] values)
   {
      // A 0 row marker ends the data; _atEnd stops later calls from reading past that terminator.
      if (_atEnd || _reader.ReadByte() == 0)
      {
         _atEnd = true;
         return false;
      }
      for (int i = 0; i < values.Length; i++)
         values[i] = _reader.ReadByte() == 0 ? DBNull.Value : ReadValue(_types[i], (_flags[i] & PacketFormat.FlagUnicode) != 0);
      return true;
   }

   private object ReadValue(Type type, bool unicode)
   {
      if (type == typeof(string))
         return (unicode ? Encoding.Unicode : Encoding.UTF8).GetString(_reader.ReadBytes(_reader.ReadInt32()));
      if (type == typeof(byte[]))
         return _reader.ReadBytes(_reader.ReadInt32());
      if (type == typeof(Guid))
         return new Guid(_reader.ReadBytes(16));
      if (type == typeof(DateTime))
         return DateTime.FromBinary(_reader.ReadInt64());
      if (type == typeof(bool))
         return _reader.ReadBoolean();
      if (type == typeof(byte))
         return _reader.ReadByte();
      if (type == typeof(short))
         return _reader.ReadInt16();
      if (type == typeof(int))
         return _reader.ReadInt32();
      if (type == typeof(long))
         return _reader.ReadInt64();
      if (type == typeof(float))
         return _reader.ReadSingle();
      if (type == typeof(double))
         return _reader.ReadDouble();
      // Decimal is the only packed type left once all the checks above fail.
      return _reader.ReadDecimal();
   }
}

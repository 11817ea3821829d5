namespace Welletec.Plm.DataPacket;

/// <summary>
/// The data packet layout shared by <see cref="MidasDatasetPacker"/> and <see cref="DataPacketReader"/>.
/// All numbers little-endian (BinaryWriter).
/// <code>
/// "WPDP" version:byte columnCount:int32
/// per column: name:string type:byte size:int32 flags:byte (1 = long, 2 = unicode)
/// per row: 1:byte, then per column 0:byte for NULL or 1:byte and the value
/// end: 0:byte
/// </code>
/// Values: fixed-size types as BinaryWriter writes them, DateTime as ToBinary(), Guid as 16 bytes,
/// text as int32 byte count + UTF-16LE (unicode) or UTF-8 bytes, binary as int32 count + bytes.
/// Size is the longest text or binary value in the column (0 for fixed-size types).
/// </summary>
internal static class PacketFormat
{
   public const string Magic = "WPDP";
   public const byte Version = 1;
   public const byte FlagLong = 1;
   public const byte FlagUnicode = 2;

   /// <summary> The packed types, by their code in the header; a type not listed is packed as its text. </summary>
   public static readonly Type[] Types =
   {
      typeof(string), typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(float),
      typeof(double), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(byte[]),
   };

   public static byte Code(Type type)
   {
      int i = Array.IndexOf(Types, type);
      return (byte)Math.Max(i, 0);
   }
}

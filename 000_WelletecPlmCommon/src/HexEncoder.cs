namespace Welletec.Plm.Common;

/// <summary> Bytes as upper-case hex digits, two chars a byte. </summary>
public static class HexEncoder
{
   private const string Digits = "0123456789ABCDEF";

   public static string Encode(byte[] bytes)
   {
      var chars = new char[bytes.Length * 2];
      Encode(bytes, 0, bytes.Length, chars);
      return new string(chars);
   }

   /// <summary> Writes bytes[offset..offset+count) into chars from 0 and returns the number of chars written. </summary>
   public static int Encode(byte[] bytes, int offset, int count, char[] chars)
   {
      for (int i = 0; i < count; i++)
      {
         byte b = bytes[offset + i];
         chars[2 * i] = Digits[b >> 4];
         chars[2 * i + 1] = Digits[b & 0xF];
      }

      return count * 2;
   }
}

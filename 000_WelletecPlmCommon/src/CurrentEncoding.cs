using System.Text;

namespace Welletec.Plm.Common;

/// <summary>
/// The single-byte encoding of the product's texts (Cyrillic, Windows-1251).
/// </summary>
public static class CurrentEncoding
{
   static CurrentEncoding()
   {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      Current = Encoding.GetEncoding(1251);
   }

   public static Encoding Current { get; }

   public static byte[] GetBytes(string s) => Current.GetBytes(s);

   public static string GetString(byte[] bytes) => Current.GetString(bytes);
}

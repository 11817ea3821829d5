// Stand-in for CryptoPro.Security.Cryptography.CpCryptographicAttributeObject (not served): a view of
// System.Security.Cryptography.CryptographicAttributeObject.
using System.Security.Cryptography;

namespace CryptoPro.Security.Cryptography
{
   public class CpCryptographicAttributeObject
   {
      public CpCryptographicAttributeObject(CryptographicAttributeObject attribute)
      {
         Values = attribute.Values;
      }

      public AsnEncodedDataCollection Values { get; }
   }
}

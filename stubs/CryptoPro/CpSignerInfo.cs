// Stand-in for CryptoPro.Security.Cryptography.Pkcs.CpSignerInfo (not served): a view of
// System.Security.Cryptography.Pkcs.SignerInfo.
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using CryptoPro.Security.Cryptography.X509Certificates;

namespace CryptoPro.Security.Cryptography.Pkcs
{
   /// <summary>
   /// Wraps a .NET SignerInfo and builds new wrapper objects each time SignedAttributes or
   /// Certificate is read.
   /// </summary>
   public class CpSignerInfo
   {
      private readonly SignerInfo _signerInfo;

      public CpSignerInfo(SignerInfo signerInfo)
      {
         _signerInfo = signerInfo;
      }

      public CpCryptographicAttributeObject[] SignedAttributes =>
         _signerInfo.SignedAttributes.Cast<CryptographicAttributeObject>().Select(x => new CpCryptographicAttributeObject(x)).ToArray();

      public CpX509Certificate2 Certificate => _signerInfo.Certificate == null ? null : new CpX509Certificate2(_signerInfo.Certificate);
   }
}

// Stand-in for the CryptoPro CMS library (CryptoPro.Security.Cryptography.Pkcs.CpSignedCms), which is not
// served: decoding and checking hand on to System.Security.Cryptography.Pkcs.SignedCms.
using System.Security.Cryptography.Pkcs;

namespace CryptoPro.Security.Cryptography.Pkcs
{
   public class CpSignedCms
   {
      private readonly SignedCms _cms;

      public CpSignedCms(ContentInfo contentInfo, bool detached)
      {
         _cms = new SignedCms(contentInfo, detached);
      }

      public CpSignerInfo[] SignerInfos => _cms.SignerInfos.Cast<SignerInfo>().Select(x => new CpSignerInfo(x)).ToArray();

      public void Decode(byte[] encodedMessage) => _cms.Decode(encodedMessage);

      public void CheckSignature(bool verifySignatureOnly) => _cms.CheckSignature(verifySignatureOnly);
   }
}

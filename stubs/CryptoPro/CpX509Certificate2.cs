// Stand-in for CryptoPro.Security.Cryptography.X509Certificates.CpX509Certificate2 (not served): the
// certificate is a System.Security.Cryptography.X509Certificates.X509Certificate2.
using System.Security.Cryptography.X509Certificates;

namespace CryptoPro.Security.Cryptography.X509Certificates
{
   public class CpX509Certificate2 : X509Certificate2
   {
      public CpX509Certificate2(X509Certificate2 certificate)
         : base(certificate)
      {
      }
   }
}

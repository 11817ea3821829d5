// Stand-in for CryptoPro.Security.Cryptography.X509Certificates.CpX509Chain (not served): chain building
// hands on to System.Security.Cryptography.X509Certificates.X509Chain.
using System.Security.Cryptography.X509Certificates;

namespace CryptoPro.Security.Cryptography.X509Certificates
{
   /// <summary>
   /// Hands policy, status, building and disposal to one X509Chain that it owns.
   /// </summary>
   public class CpX509Chain : IDisposable
   {
      private readonly X509Chain _chain = new X509Chain();

      public X509ChainPolicy ChainPolicy => _chain.ChainPolicy;

      public X509ChainStatus[] ChainStatus => _chain.ChainStatus;

      public bool Build(CpX509Certificate2 certificate) => _chain.Build(certificate);

      public void Dispose() => _chain.Dispose();
   }
}

using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using AppServer.Configuration;
using Microsoft.Extensions.Logging.Abstractions;
using Welletec.Plm.AppServer.HttpClients.CodServer;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Service.Authentication;
using Xunit;

namespace Welletec.Plm.Tests.AppServerWorkflow;

public class ProductKitCacheTests
{
   /// <summary>
   /// The timestamp the cache is loaded with; a token must carry this same value to be accepted.
   /// </summary>
   private const string KitTimestamp = "2026-03-06T10:00:00Z";
   private static readonly Guid KitId = new("5b7f4f0e-3c1a-4d9e-9a51-0c2f6d1e7a01");

   [Fact]
   public async Task TokenOfAKnownKitGetsItsDatabaseAndMdmConnectionAndAStaleOneIsRefused()
   {
      // Registers the code page encodings, which .NET does not provide by default.
      System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
      var (port, codPort) = (FreePort(), FreePort());
      using var sso = StartStandIn("SsoService", port);
      using var cod = StartStandIn("CodService", codPort);
      var ini = new LoodsmanCommonConfiguration(new CodFileManager(new HttpClient(),
         new CodServiceOptions { COD_SERVICE_URL = $"http://localhost:{codPort}" }), NullLogger<LoodsmanCommonConfiguration>.Instance);
      var osa = new OsaApiClient(new SSOServiceConnectionConfiguration(new SSOServiceOptions { SSO_SERVICE_URL = $"http://localhost:{port}" }),
         new ServerDescriptionOptions { Identifier = new("e99e27fc-d927-4171-8bd3-fabe3f0183a4") }, NullLogger<OsaApiClient>.Instance);
      for (var i = 0; (await Try(osa.LoadPublicKeyAsync)) != true; i++)
         if (i == 80) throw new TimeoutException("the SSO stand-in does not answer");
      using var cache = new ProductKitCacheManager(osa, new ServerDescriptionOptions { Identifier = new("e99e27fc-d927-4171-8bd3-fabe3f0183a4") }, ini, NullLogger<ProductKitCacheManager>.Instance);

      // The kit data are loaded for this timestamp only, so a token with any other timestamp
      // counts as stale.
      await cache.ProcessProductKitDataAsync(KitTimestamp);
      var (info, mdm) = cache.GetConnectionInfo(
         new JwtTokenUserClaims { ProductKitGuid = KitId, ProductKitTimestamp = KitTimestamp, UserSSOGuid = Guid.NewGuid() }, "token-1");

      Assert.Equal("welletec_plm", info.LoodsmanDatabase);
      Assert.Equal("Server=localhost;Port=9000;Database=mdm", mdm.ConnectionString);
      // The token passed to the call becomes the long-term access token of the MDM connection.
      Assert.Equal("token-1", mdm.LongTermToken.AccessToken);
      // The same kit with an older timestamp is refused with 401.
      var stale = Assert.Throws<SSOAuthenticationException>(() => cache.GetConnectionInfo(
         new JwtTokenUserClaims { ProductKitGuid = KitId, ProductKitTimestamp = "2025-01-01T00:00:00Z" }, "token-2"));
      Assert.Equal(HttpStatusCode.Unauthorized, stale.StatusCode);
   }

   private static async Task<bool?> Try(Func<Task<CSharpFunctionalExtensions.Result>> call)
   {
      try { return (await call()).IsSuccess; }
      catch (HttpRequestException) { await Task.Delay(250); return null; }
   }

   private static int FreePort()
   {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
   }

   private sealed class Stub(Process process) : IDisposable
   {
      public void Dispose() { process.Kill(true); process.WaitForExit(); process.Dispose(); }
   }

   private static Stub StartStandIn(string name, int port)
   {
      // Removes the trailing slash so that the DirectoryInfo, and its Name and Parent, refer to
      // the output folder itself.
      var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
      var root = output;
      while (!File.Exists(Path.Combine(root.FullName, "Welletec.Plm.sln")))
         root = root.Parent!;
      var dll = Path.Combine(root.FullName, "stubs", name, "bin", output.Parent!.Name, output.Name, name + ".dll");
      return new Stub(Process.Start(new ProcessStartInfo("dotnet", [dll, "--Port", port.ToString()]) { RedirectStandardOutput = true })!);
   }
}

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;

namespace Welletec.Plm.Tests.AppServerStart;

/// <summary>
/// The program as Program.cs joins it, on Kestrel at a free loopback port (Negotiate needs Kestrel), with the
/// COD service address where nothing listens unless a test says otherwise.
/// </summary>
public sealed class AppServerFactory : WebApplicationFactory<Program>
{
   public AppServerFactory() => UseKestrel(0);

   public string CodServiceUrl { get; init; } = "http://127.0.0.1:9";

   /// <summary>Registrations a test adds to the program's.</summary>
   public Action<IServiceCollection> TestServices { get; init; } = _ => { };

   protected override void ConfigureWebHost(IWebHostBuilder builder)
   {
      builder.UseSetting("COD_SERVICE_URL", CodServiceUrl);
      builder.UseSetting("EnableSourceCodeAnalyzators", "true");
      builder.ConfigureTestServices(TestServices);
   }
}

// Stand-in for the C3D client library: builds the C3D service settings from the program's settings
// (section "C3dService").
using Microsoft.Extensions.Configuration;

namespace Welletec.Plm.AppServer.WebApi.C3d.Config;

public class C3DServiceConfigFactory
{
   public const string SECTION_NAME = "C3dService";

   /// <summary>Directory of the C3D service; relative model folders are resolved against it.</summary>
   public static string C3dServiceDirectory => Path.Combine(AppContext.BaseDirectory, "c3dService");

   private readonly IConfiguration _configuration;

   public C3DServiceConfigFactory(IConfiguration configuration)
   {
      _configuration = configuration;
   }

   public C3DServiceConfig Create()
   {
      var config = new C3DServiceConfig();
      _configuration.GetSection(SECTION_NAME).Bind(config);
      return config;
   }
}

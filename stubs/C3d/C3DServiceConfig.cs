// Stand-in for the C3D client library: the C3D service settings handed to the web client.
namespace Welletec.Plm.AppServer.WebApi.C3d.Config;

public class C3DServiceConfig
{
   /// <summary>Address of the C3D service.</summary>
   public string Url { get; set; }

   /// <summary>Folder where the service keeps its models (relative to the service directory or rooted).</summary>
   public string LocalStoreDir { get; set; }
}

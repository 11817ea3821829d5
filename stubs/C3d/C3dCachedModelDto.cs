// Stand-in for the C3D client library: state of a model in the service's cache.
namespace Welletec.Plm.AppServer.WebApi.C3d.Dto;

public class C3dCachedModelDto
{
   public string Path { get; set; }

   /// <summary>Share of the cache built, from 0 to 1.</summary>
   public double Progress { get; set; }

   public string Status { get; set; }
}

// Stand-in for the C3D client library: parameters of the workspace calls.
namespace Welletec.Plm.AppServer.WebApi.C3d.Params;

public class AddModelsToWorkspaceParams
{
   /// <summary>Empty the workspace before the models are added.</summary>
   public bool WithCleaning { get; set; }

   public string[] Models { get; set; }
}

public class DeleteModelsFromWorkspaceParams
{
   public string[] Models { get; set; }
}

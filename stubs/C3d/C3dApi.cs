// Stand-in for the C3D client library's C3dApi. The C3D geometry service is a renderer that is not
// available here; this stand-in keeps the workspaces and the model cache in memory. A model's cache
// is complete as soon as its building is started, since nothing is rendered.
using System.Collections.Concurrent;
using Welletec.Plm.AppServer.WebApi.C3d.Dto;
using Welletec.Plm.AppServer.WebApi.C3d.Params;

namespace Welletec.Plm.AppServer.WebApi.C3d;

public class C3dApi
{
   private const string LocalPrefix = "local://";

   private readonly ConcurrentDictionary<string, HashSet<string>> _workspaces = new();
   private readonly ConcurrentDictionary<string, C3dCachedModelDto> _cache = new();

   public bool IsInitialized { get; private set; }

   public Task InitC3dService()
   {
      IsInitialized = true;
      return Task.CompletedTask;
   }

   public Task AddModelsToWorkspace(string workspaceUuid, AddModelsToWorkspaceParams parameters)
   {
      var models = _workspaces.GetOrAdd(workspaceUuid, _ => new HashSet<string>());
      lock (models)
      {
         if (parameters.WithCleaning)
            models.Clear();
         foreach (var model in parameters.Models ?? [])
            models.Add(model);
      }
      return Task.CompletedTask;
   }

   public Task DeleteModelsFromWorkspace(string workspaceUuid, DeleteModelsFromWorkspaceParams parameters)
   {
      if (_workspaces.TryGetValue(workspaceUuid, out var models))
      {
         lock (models)
         {
            foreach (var model in parameters.Models ?? [])
               models.Remove(model);
         }
      }
      return Task.CompletedTask;
   }

   /// <summary>A node of a model loaded in the workspace; a model not in the workspace is not found.</summary>
   public Task<object> GetNode(string workspaceUuid, string modelUuid, string nodeUuid)
   {
      if (!_workspaces.TryGetValue(workspaceUuid, out var models) || !models.Contains(modelUuid))
         throw new HttpRequestException($"Модель {modelUuid} не загружена в рабочее пространство {workspaceUuid}");

      object node = new { WorkspaceUuid = workspaceUuid, ModelUuid = modelUuid, NodeUuid = nodeUuid };
      return Task.FromResult(node);
   }

   public Task StartCacheModelBuilding(string filePath)
   {
      string path = filePath.StartsWith(LocalPrefix) ? filePath[LocalPrefix.Length..] : filePath;
      _cache[path] = new C3dCachedModelDto { Path = path, Progress = 1, Status = "successed" };
      return Task.CompletedTask;
   }

   /// <summary>The cached model by its path in the model folder, or null if its cache was never built.</summary>
   public Task<C3dCachedModelDto> GetCacheModel(string path)
   {
      _cache.TryGetValue(path, out var model);
      return Task.FromResult(model);
   }
}

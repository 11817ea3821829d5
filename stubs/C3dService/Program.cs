// Stands in for the C3D geometry service (C3dService:Url), a renderer that is not available here. It answers the
// routes the app server's C3DClient calls: POST and DELETE sessions/workspaces/{uuid}/models (the models of a
// workspace, kept in memory) and GET cache/models/embodiments?store=&path= (the embodiments of a model that a
// workspace holds, as they were sent with it in models_ext; 404 for a model no workspace holds).
// Settings (command line or environment): Port (default 8091).
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls($"http://localhost:{builder.Configuration.GetValue("Port", 8091)}");
var app = builder.Build();

// Workspace uuid -> model url -> the embodiments sent with it.
var workspaces = new ConcurrentDictionary<Guid, Dictionary<string, List<JsonNode>>>();

app.MapPost("/sessions/workspaces/{uuid:guid}/models", async (Guid uuid, HttpRequest request) =>
{
   var body = await JsonNode.ParseAsync(request.Body);
   var models = workspaces.GetOrAdd(uuid, _ => new());
   lock (models)
   {
      if (body?["withCleaning"]?.GetValue<bool>() == true)
         models.Clear();
      foreach (var model in body?["models"]?.AsArray() ?? [])
         models.TryAdd(model!.GetValue<string>(), []);
      foreach (var ext in body?["models_ext"]?.AsArray() ?? [])
      {
         var url = ext?["url"]?.GetValue<string>();
         if (url == null) continue;
         if (!models.TryGetValue(url, out var embodiments))
            models[url] = embodiments = [];
         embodiments.Add(ext!.DeepClone());
      }
   }
   return Results.Ok();
});

app.MapDelete("/sessions/workspaces/{uuid:guid}/models", async (Guid uuid, HttpRequest request) =>
{
   if (!workspaces.TryGetValue(uuid, out var models))
      return Results.NotFound($"Workspace {uuid} not found");
   var body = await JsonNode.ParseAsync(request.Body);
   lock (models)
   {
      foreach (var model in body?["models"]?.AsArray() ?? [])
         models.Remove(model!.GetValue<string>());
   }
   return Results.Ok();
});

app.MapGet("/cache/models/embodiments", (string store, string path) =>
{
   foreach (var models in workspaces.Values)
   {
      lock (models)
      {
         if (models.TryGetValue(path, out var embodiments))
            return Results.Json(new { store, path, embodiments = embodiments.Select(e => e.DeepClone()).ToList() });
      }
   }
   return Results.NotFound($"Model {store}/{path} is not cached");
});

app.Run();

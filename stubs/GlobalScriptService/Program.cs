// Stands in for the Global Script Service (GSS, appsettings "GlobalScriptService", 127.0.0.1:8022) that the app
// server's GSSClient calls. It keeps, in memory, script types and scripts as their clients send them, and answers
// in the GSS envelope ({result, errorCode, fieldName, errorMessage, timeGeneratedUtc}): v1 health-check and
// script-encodings; v1/v2 script-types (register, update, delete, list, by id); v1/v2 scripts (register from a
// multipart form, delete, list, by id or folder guid, run, run-async). It runs no script: a run answers that the script
// was received, a run in the background a new batch guid. Any other route answers 404 with an error envelope.
// Settings (command line or environment): Port (default 8022).
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls($"http://localhost:{builder.Configuration.GetValue("Port", 8022)}");
var app = builder.Build();

var encodings = new JsonArray(
   new JsonObject { ["id"] = 1, ["name"] = "utf-8", ["description"] = "UTF-8" },
   new JsonObject { ["id"] = 2, ["name"] = "windows-1251", ["description"] = "Windows-1251" });
var types = new ConcurrentDictionary<int, JsonObject>();
var scripts = new ConcurrentDictionary<int, JsonObject>();
var lastId = 0;

IResult Ok(JsonNode result) => Results.Json(new JsonObject { ["result"] = result, ["timeGeneratedUtc"] = DateTime.UtcNow });
IResult Error(int status, string code, string message) => Results.Json(
   new JsonObject { ["errorCode"] = code, ["errorMessage"] = message, ["timeGeneratedUtc"] = DateTime.UtcNow }, statusCode: status);
IResult NotFound(string what) => Error(404, "global.script.service.not.found", $"{what} not found");
JsonObject WithEncoding(JsonObject item)
{
   var copy = item.DeepClone().AsObject();
   var encodingId = (int?)copy["scriptEncodingId"] ?? 1;
   copy["scriptEncoding"] = encodings.FirstOrDefault(e => (int)e["id"] == encodingId)?.DeepClone();
   return copy;
}
JsonObject Script(JsonObject script)
{
   var copy = WithEncoding(script);
   copy["type"] = types.TryGetValue((int?)script["typeId"] ?? 0, out var type) ? WithEncoding(type) : null;
   return copy;
}

app.MapGet("/v1/health-check", () => Ok(new JsonObject { ["isHealth"] = true, ["os"] = RuntimeInformation.OSDescription }));
app.MapGet("/v1/script-encodings", () => Ok(encodings.DeepClone()));

foreach (var v in new[] { "v1", "v2" })
{
   app.MapPost($"/{v}/script-types", (JsonObject type) =>
   {
      var id = Interlocked.Increment(ref lastId);
      type["id"] = id;
      types[id] = type;
      return Ok(id);
   });
   app.MapPut($"/{v}/script-types/{{id:int}}", (int id, JsonObject changes) =>
   {
      if (!types.TryGetValue(id, out var type))
         return NotFound($"Script type {id}");
      foreach (var (name, value) in changes.ToList())
         type[name.StartsWith("new") ? char.ToLower(name[3]) + name[4..] : name] = value?.DeepClone();
      return Ok(null);
   });
   app.MapDelete($"/{v}/script-types/{{id:int}}", (int id) => types.TryRemove(id, out _) ? Ok(null) : NotFound($"Script type {id}"));
   app.MapGet($"/{v}/script-types", () => Ok(new JsonArray(types.Values.OrderBy(t => (int)t["id"]).Select(t => (JsonNode)WithEncoding(t)).ToArray())));
   app.MapGet($"/{v}/script-types/{{id:int}}", (int id) => types.TryGetValue(id, out var type) ? Ok(WithEncoding(type)) : NotFound($"Script type {id}"));

   app.MapPost($"/{v}/scripts", async (HttpRequest request) =>
   {
      var form = await request.ReadFormAsync();
      var id = Interlocked.Increment(ref lastId);
      var script = new JsonObject { ["id"] = id, ["folderGuid"] = Guid.NewGuid() };
      foreach (var (name, value) in form)
         script[char.ToLower(name[0]) + name[1..]] = int.TryParse(value, out var number) ? number : (string)value;
      script["preBuildSucceeded"] = true;
      scripts[id] = script;
      return Ok(id);
   }).DisableAntiforgery();
   app.MapDelete($"/{v}/scripts/{{id:int}}", (int id) => scripts.TryRemove(id, out _) ? Ok(null) : NotFound($"Script {id}"));
   app.MapGet($"/{v}/scripts", () => Ok(new JsonArray(scripts.Values.OrderBy(s => (int)s["id"]).Select(s => (JsonNode)Script(s)).ToArray())));
   app.MapGet($"/{v}/scripts/{{id:int}}", (int id) => scripts.TryGetValue(id, out var script) ? Ok(Script(script)) : NotFound($"Script {id}"));
   app.MapGet($"/{v}/scripts/{{folderGuid:guid}}", (Guid folderGuid) =>
   {
      var script = scripts.Values.FirstOrDefault(s => (Guid)s["folderGuid"] == folderGuid);
      return script != null ? Ok(Script(script)) : NotFound($"Script of folder {folderGuid}");
   });
   app.MapPost($"/{v}/scripts/{{id:int}}/run", (int id) =>
      scripts.TryGetValue(id, out var script) ? Ok($"Script {id} ({script["name"]}) received; the stand-in runs no script") : NotFound($"Script {id}"));
   // A run in the background answers the guid of the batch it would run in; no batch runs and none calls back.
   app.MapPost($"/{v}/scripts/{{id:int}}/run-async", (int id) =>
      scripts.ContainsKey(id) ? Ok(Guid.NewGuid().ToString("D")) : NotFound($"Script {id}"));
}

app.MapFallback(() => Error(404, "global.script.service.not.served", "The stand-in does not serve this route"));
app.Run();

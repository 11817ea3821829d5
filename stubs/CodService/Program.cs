// Stands in for the COD service (the shared-data service at COD_SERVICE_URL). It serves, from a folder of plain
// files, the routes its clients call: GET /file/{id} with {"iniFileName": "..."} in a JSON body (LoadTracker's
// CodServiceHttpClient; the app server's CodFileManager.GetFileAsync), GET /file?path= and GET /entries?path=
// (CodFileManager.GetFileByPathAsync and GetEntries), and server report templates under /server-templates (kept,
// replaced and sent back by id). Files are sent as they are stored (ini files in Windows-1251).
// Settings (command line or environment): Port (default 8079), Files (default: the files folder beside the program).
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var port = builder.Configuration.GetValue("Port", 8079);
var root = Path.GetFullPath(builder.Configuration["Files"] ?? Path.Combine(AppContext.BaseDirectory, "files"));
builder.WebHost.UseUrls($"http://localhost:{port}");
var app = builder.Build();

// A path inside the files folder, or null for one that leaves it.
string Resolve(string path)
{
   var full = Path.GetFullPath(Path.Combine(root, (path ?? "").Replace('\\', '/').TrimStart('/')));
   return full == root || full.StartsWith(root + Path.DirectorySeparatorChar) ? full : null;
}

IResult SendFile(string path)
{
   var full = Resolve(path);
   return full != null && File.Exists(full)
      ? Results.Bytes(File.ReadAllBytes(full), "application/octet-stream")
      : Results.NotFound($"File {path} not found");
}

app.MapGet("/file/{id}", async (string id, HttpRequest request) =>
{
   try
   {
      var body = await JsonSerializer.DeserializeAsync<JsonElement>(request.Body);
      return SendFile(body.GetProperty("iniFileName").GetString());
   }
   catch (Exception ex) when (ex is JsonException or KeyNotFoundException or InvalidOperationException)
   {
      return Results.BadRequest("A JSON body {\"iniFileName\": \"...\"} is expected");
   }
});

app.MapGet("/file", (string path) => SendFile(path));

app.MapGet("/entries", (string path) =>
{
   var full = Resolve(path);
   if (full == null || !Directory.Exists(full))
      return Results.NotFound($"Folder {path} not found");
   // Fields of FileSystemObject; Type: 1 folder, 2 file (FileSystemObjectType).
   return Results.Ok(new DirectoryInfo(full).EnumerateFileSystemInfos().Select(e => new
   {
      e.Name,
      Type = e is DirectoryInfo ? 1 : 2,
      LastModifiedTime = e.LastWriteTime,
      Size = (e as FileInfo)?.Length
   }));
});

// Server report templates (CodFileManager's SaveServerTemplateAsync, ReplaceServerTemplateAsync,
// DownloadServerTemplateAsync): each kept as ServerTemplates/{id}/{file name} in the files folder.
var templates = Path.Combine(root, "ServerTemplates");

async Task<IResult> KeepTemplate(Guid id, HttpRequest request)
{
   var form = await request.ReadFormAsync();
   var file = form.Files.GetFile("file");
   if (file == null)
      return Results.BadRequest("A multipart form with the template as \"file\" is expected");
   var folder = Path.Combine(templates, id.ToString());
   if (Directory.Exists(folder))
      Directory.Delete(folder, true);
   Directory.CreateDirectory(folder);
   await using (var target = File.Create(Path.Combine(folder, Path.GetFileName(file.FileName))))
      await file.CopyToAsync(target);
   return Results.Ok(id);
}

app.MapPost("/server-templates", (HttpRequest request) => KeepTemplate(Guid.NewGuid(), request));

app.MapPut("/server-templates/{id:guid}", (Guid id, HttpRequest request) =>
   Directory.Exists(Path.Combine(templates, id.ToString())) ? KeepTemplate(id, request) : Task.FromResult(Results.NotFound($"Template {id} not found")));

app.MapGet("/server-templates/{id:guid}", (Guid id) =>
{
   var folder = Path.Combine(templates, id.ToString());
   var file = Directory.Exists(folder) ? Directory.EnumerateFiles(folder).FirstOrDefault() : null;
   return file == null
      ? Results.NotFound($"Template {id} not found")
      : Results.File(File.ReadAllBytes(file), "application/octet-stream", Path.GetFileName(file));
});

app.Run();

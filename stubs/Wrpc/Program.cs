// Stands in for the WRPC service (WrpcService:Url). The app server's WrpcController forwards every request under
// /Wrpc/{path} to wrpc/{path} here; the service's own calls are not available, so this stand-in answers each
// request under /wrpc with what reached it: the method, the path, the query, the content type and the body.
// Settings (command line or environment): Port (default 8092).
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls($"http://localhost:{builder.Configuration.GetValue("Port", 8092)}");
var app = builder.Build();

app.Map("/wrpc/{**path}", async (string path, HttpRequest request) =>
{
   using var reader = new StreamReader(request.Body);
   var body = await reader.ReadToEndAsync();
   return Results.Json(new
   {
      method = request.Method,
      path,
      query = request.QueryString.Value,
      contentType = request.ContentType,
      body
   });
});

app.Run();

// Stands in for the single sign-on (OSA) service at SSO_SERVICE_URL. It serves the routes the app server's
// OsaApiClient calls: GET api/auth/get-public-key (a PEM public key), GET api/products-kits/get-snapshot
// (the product kits of files/products-kits.json; answers 403 without the x-cas-product-server header),
// POST api/auth/exchange (a Bearer token for a long-term token) and POST api/auth/refresh (a new pair of tokens).
// Tokens are random strings good for an hour; it checks no signatures.
// Settings (command line or environment): Port (default 8090), Files (default: the files folder beside the program).
using System.Security.Cryptography;

var builder = WebApplication.CreateBuilder(args);
var port = builder.Configuration.GetValue("Port", 8090);
var files = builder.Configuration["Files"] ?? Path.Combine(AppContext.BaseDirectory, "files");
builder.WebHost.UseUrls($"http://localhost:{port}");
var app = builder.Build();

using var rsa = RSA.Create(2048);
var publicKey = rsa.ExportSubjectPublicKeyInfoPem();

object NewTokens() => new
{
   access_token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
   refresh_token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
   expires_in = 3600
};

app.MapGet("/api/auth/get-public-key", () => Results.Text(publicKey, "text/plain"));
app.MapGet("/api/products-kits/get-snapshot", (HttpRequest request) =>
   request.Headers.ContainsKey("x-cas-product-server")
      ? Results.Text(File.ReadAllText(Path.Combine(files, "products-kits.json")), "application/json")
      : Results.StatusCode(403));
app.MapPost("/api/auth/exchange", (HttpRequest request) =>
   request.Headers.Authorization.ToString().StartsWith("Bearer ") ? Results.Json(NewTokens()) : Results.Unauthorized());
app.MapPost("/api/auth/refresh", async (HttpRequest request) =>
{
   var body = await request.ReadFromJsonAsync<Dictionary<string, string>>();
   return body != null && !string.IsNullOrEmpty(body.GetValueOrDefault("refresh_token"))
      ? Results.Json(NewTokens())
      : Results.BadRequest("refresh_token is expected");
});

app.Run();

// Stands in for the single sign-on (OSA) service at SSO_SERVICE_URL. It serves the routes the app server's
// OsaApiClient calls: GET api/auth/get-public-key (a PEM public key), GET api/products-kits/get-snapshot
// (the product kits of files/products-kits.json; answers 403 without the x-cas-product-server header),
// POST api/auth/exchange (a Bearer token for a long-term token) and POST api/auth/refresh (a new pair of tokens),
// and gives a user's sign-in token: GET api/auth/token?user=<guid>[&kit=<guid>].
// Access tokens are JWTs (RS256) signed with the key whose public half it serves, good for an hour, with the claims
// the app server reads (UserSSOGuid, ProductKitGuid, ProductKitTimestamp: the snapshot's); exchange and refresh keep
// the claims of the token they are given. Refresh tokens are random strings; it checks no signatures.
// Settings (command line or environment): Port (default 8090), Files (default: the files folder beside the program).
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var port = builder.Configuration.GetValue("Port", 8090);
var files = builder.Configuration["Files"] ?? Path.Combine(AppContext.BaseDirectory, "files");
builder.WebHost.UseUrls($"http://localhost:{port}");
var app = builder.Build();

using var rsa = RSA.Create(2048);
var publicKey = rsa.ExportSubjectPublicKeyInfoPem();

string SignedToken(Dictionary<string, object> claims)
{
   claims["exp"] = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
   var content = Base64Url.EncodeToString("{\"alg\":\"RS256\",\"typ\":\"JWT\"}"u8) + "." + Base64Url.EncodeToString(JsonSerializer.SerializeToUtf8Bytes(claims));
   return content + "." + Base64Url.EncodeToString(rsa.SignData(Encoding.ASCII.GetBytes(content), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
}

// The claims of a token given back (its payload, unchecked); none when it is no JWT.
Dictionary<string, object> ClaimsOf(string token) => token?.Split('.') is [_, var payload, _]
   ? JsonSerializer.Deserialize<Dictionary<string, object>>(Base64Url.DecodeFromChars(payload))
   : new();

object NewTokens(string accessToken) => new
{
   access_token = SignedToken(ClaimsOf(accessToken)),
   refresh_token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
   expires_in = 3600
};

app.MapGet("/api/auth/get-public-key", () => Results.Text(publicKey, "text/plain"));
app.MapGet("/api/products-kits/get-snapshot", (HttpRequest request) =>
   request.Headers.ContainsKey("x-cas-product-server")
      ? Results.Text(File.ReadAllText(Path.Combine(files, "products-kits.json")), "application/json")
      : Results.StatusCode(403));
app.MapGet("/api/auth/token", (Guid user, Guid? kit) =>
{
   var timestamp = JsonDocument.Parse(File.ReadAllText(Path.Combine(files, "products-kits.json"))).RootElement.GetProperty("timestamp").GetString();
   var claims = new Dictionary<string, object> { ["UserSSOGuid"] = user, ["ProductKitTimestamp"] = timestamp };
   if (kit != null)
      claims["ProductKitGuid"] = kit;
   return Results.Text(SignedToken(claims));
});
app.MapPost("/api/auth/exchange", (HttpRequest request) =>
{
   var authorization = request.Headers.Authorization.ToString();
   return authorization.StartsWith("Bearer ") ? Results.Json(NewTokens(authorization["Bearer ".Length..])) : Results.Unauthorized();
});
app.MapPost("/api/auth/refresh", async (HttpRequest request) =>
{
   var body = await request.ReadFromJsonAsync<Dictionary<string, string>>();
   return body != null && !string.IsNullOrEmpty(body.GetValueOrDefault("refresh_token"))
      ? Results.Json(NewTokens(body.GetValueOrDefault("access_token")))
      : Results.BadRequest("refresh_token is expected");
});

app.Run();

/*
 * Signs in through api/Auth/login with a bearer token issued by the SSO service started from
 * stubs/SsoService on a free port, and checks the session, the current user and the token cache.
 * The program is pointed at that service through SSOServiceOptions. A copy of the token re-signed
 * with a new RSA key must be refused, and its session then has no user.
 */
using System.Buffers.Text;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Configuration;
using Welletec.Plm.AppServer.Service.Authentication;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Welletec.Plm.Tests.LoadTracker;
using Welletec.Plm.Tests.MeasureEffectivity;
using Xunit;

namespace Welletec.Plm.Tests.Sso;

/// <summary>
/// The sign-in with the SSO service's token (the bearer scheme of Program.cs) through the REST login (api/Auth),
/// with the SSO stand-in as the program's SSO service.
/// </summary>
public sealed class SsoSignInTests : ProgramsTest
{
   private static readonly Guid SsoUser = new("3f2a1c4e-5b6d-4e7f-8a9b-0c1d2e3f4a5b");

   [Fact]
   public async Task TokenOfTheSsoServiceSignsInItsUserAndOneSignedWithAnotherKeyIsRefused()
   {
      using var db = new AppServerDatabase();
      db.Execute($"insert into md_types.users (name, fullname, sso_guid) values ('petrov', 'Петров П.', '{SsoUser}')");
      var port = FreePort();
      StartStandIn("stubs/SsoService", "SsoService.dll", port);
      var token = await Http.GetStringAsync($"http://localhost:{port}/api/auth/token?user={SsoUser}");
      // Everything before the last dot is the token's header and payload. The forged token below
      // keeps them and swaps only the signature.
      var content = token[..token.LastIndexOf('.')];
      using var otherKey = RSA.Create(2048);
      // Signs with SHA-256 and PKCS#1 padding under an unrelated 2048-bit key, then appends the
      // signature in base64url. The claims are unchanged but the key is wrong.
      var foreign = content + "." + Base64Url.EncodeToString(otherKey.SignData(Encoding.ASCII.GetBytes(content), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
      using var factory = ProgramSession.Factory(db, s => s.AddSingleton(new SSOServiceOptions { SSO_SERVICE_URL = $"http://localhost:{port}" }));

      // Every client sends the session id and the database name as headers; the bearer is added
      // only when given.
      HttpClient Client(string session, string bearer = null)
      {
         var client = factory.CreateClient();
         client.DefaultRequestHeaders.Add("web-loodsman-session", session);
         client.DefaultRequestHeaders.Add("x-loodsman-db-name", db.Name);
         client.DefaultRequestHeaders.Authorization = bearer == null ? null : new AuthenticationHeaderValue("Bearer", bearer);
         return client;
      }
      // Username and password are empty, so only the bearer token can sign the user in.
      Task<HttpResponseMessage> Login(string session, string bearer) =>
         Client(session, bearer).PostAsJsonAsync("api/Auth/login", new { dbName = db.Name, username = "", password = "" });

      // The program reads the service's public key in the background once started.
      var deadline = DateTime.UtcNow.AddSeconds(20);
      HttpResponseMessage login;
      // The login is retried every 250 ms until it returns OK or 20 seconds pass. The assert below
      // then reports the last status.
      while ((login = await Login("sso-1", token)).StatusCode != HttpStatusCode.OK && DateTime.UtcNow < deadline)
         await Task.Delay(250);

      Assert.Equal(HttpStatusCode.OK, login.StatusCode);
      var session = JsonDocument.Parse(await login.Content.ReadAsStringAsync()).RootElement;
      // The session id is the one sent in the header.
      Assert.Equal("sso-1", session.GetProperty("sessionId").GetString());
      var user = JsonDocument.Parse(await Client("sso-1").GetStringAsync("api/Auth/current-user")).RootElement;
      Assert.Equal(session.GetProperty("userId").GetInt32(), user.GetProperty("id").GetInt32());
      Assert.Equal("petrov", user.GetProperty("username").GetString());
      Assert.Equal(db.Name, user.GetProperty("dbName").GetString());
      // The cache is keyed by the SSO guid and database name and holds a refresher for session
      // "sso-1".
      Assert.True(factory.Services.GetRequiredService<TokenCacheManager>().TryGetSessionRefresher(new AuthSessionCacheKey(SsoUser, db.Name), out var refresher));
      Assert.Equal("sso-1", refresher.Session.Id);

      // The forged token gets 401, and session "sso-2" then has no current user, so the route
      // answers 204.
      Assert.Equal(HttpStatusCode.Unauthorized, (await Login("sso-2", foreign)).StatusCode);
      Assert.Equal(HttpStatusCode.NoContent, (await Client("sso-2").GetAsync("api/Auth/current-user")).StatusCode);
   }
}

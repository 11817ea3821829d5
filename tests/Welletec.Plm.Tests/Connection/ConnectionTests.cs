/*
 * Drives the login path end to end. The constructor seeds three users into the shared fixture
 * database. Each test then posts a SOAP 1.2 ConnectToDBEx envelope to /AppServer.svc and follows
 * it with REST calls on the same HttpClient. The session header set in Client links the SOAP login
 * to those later REST calls, so each test uses its own session value to keep logins apart. Each
 * test instance builds its own AppServerFactory, with IniCod standing in for ICodFileManager, and
 * Dispose releases that factory.
 */
using System.Net;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Connection;

/// <summary>
/// The client's connection (IMainSystemConnectionContract) through the program: a login over SOAP into a database made
/// from 003_WelletecPlmAppServer/Database, then the REST API in the same session.
/// </summary>
public sealed class ConnectionTests : IClassFixture<AppServerDatabase>, IDisposable
{
   private readonly AppServerDatabase _db;
   private readonly AppServerFactory _factory;

   public ConnectionTests(AppServerDatabase db)
   {
      _db = db;
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      // xUnit builds a new instance for every test, but the database is shared across the class,
      // so "on conflict (name) do nothing" lets the seeding run repeatedly. The status-0 user with
      // a hash can log in, the status-2 user is the one refused for status, and the user with null
      // auth_data is the one without a password.
      db.Execute("insert into md_types.users (name, status, auth_data) values " +
         $"('ivanov', 0, '\\x{hash}'), ('sidorov', 2, '\\x{hash}'), ('petrov', 0, null) on conflict (name) do nothing");
      // IniCod is given the fixture database name so that the login can find that database.
      _factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(db.Name)) };
   }

   /// <summary>
   /// Clients built with the same session value share one login, because every request carries this
   /// header.
   /// </summary>
   private HttpClient Client(string session)
   {
      var client = _factory.CreateClient();
      client.DefaultRequestHeaders.Add("web-loodsman-session", session);
      return client;
   }

   /// <summary>ConnectToDBEx over SOAP 1.2; the fault's reason, or null when it succeeded.</summary>
   private static async Task<string> ConnectToDBEx(HttpClient client, string db, string user, string password)
   {
      // The fault reason is looked up in the SOAP 1.2 envelope namespace, so it must be the same
      // string the envelope declares.
      const string soap = "http://www.w3.org/2003/05/soap-envelope", ns = "http://tempuri.org/";
      // The WS-Addressing Action header, marked mustUnderstand, names the contract operation. The
      // body element and its parameters are in the tempuri namespace.
      var envelope = $"<s:Envelope xmlns:s=\"{soap}\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header>" +
         $"<a:Action s:mustUnderstand=\"1\">{ns}IMainSystemConnectionContract/ConnectToDBEx</a:Action></s:Header><s:Body>" +
         $"<ConnectToDBEx xmlns=\"{ns}\"><stDBName>{db}</stDBName><stUser>{user}</stUser><stPassword>{password}</stPassword></ConnectToDBEx>" +
         "</s:Body></s:Envelope>";
      var response = await client.PostAsync("/AppServer.svc", new StringContent(envelope, Encoding.UTF8, "application/soap+xml"));
      // The reply is parsed before the status is checked, so a successful reply whose body isn't
      // XML fails the test here.
      var reply = XDocument.Parse(await response.Content.ReadAsStringAsync());
      // Single requires exactly one Text element in the fault. A reply with none, or with several,
      // throws instead of returning a reason.
      return response.IsSuccessStatusCode ? null : reply.Descendants(XName.Get("Text", soap)).Single().Value;
   }

   [Fact]
   public async Task Login_ConnectsTheSessionToTheDatabaseAsTheUser()
   {
      var client = Client("login-1");

      // The database name is upper-cased and the user name capitalised against the lower-case
      // seeded row, so the login must match both without regard to case.
      Assert.Null(await ConnectToDBEx(client, _db.Name.ToUpperInvariant(), "Ivanov", "secret"));

      // The session reports the database name as stored, not the upper-cased form that was sent.
      Assert.Equal(_db.Name, await client.GetStringAsync("api/MainSystemConnection/current-base"));
      Assert.StartsWith("PostgreSQL", await client.GetStringAsync("api/MainSystemConnection/current-dbms"));
   }

   [Fact]
   public async Task Login_RefusesAWrongPasswordAUserWithoutOneOrNotAtWorkAndAnUnknownDatabase()
   {
      var client = Client("login-2");

      Assert.Contains("неверное имя пользователя или пароль", await ConnectToDBEx(client, _db.Name, "ivanov", "wrong"));
      Assert.Contains("не установлен пароль", await ConnectToDBEx(client, _db.Name, "petrov", ""));
      Assert.Contains("недопустимый для работы статус", await ConnectToDBEx(client, _db.Name, "sidorov", "secret"));
      Assert.Contains("не существует или к ней отсутствует доступ", await ConnectToDBEx(client, "no_such_db", "ivanov", "secret"));
      // None of the four refused logins authenticates the session, so the REST call afterwards
      // gets 401.
      Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/MainSystemConnection/current-base")).StatusCode);
   }

   [Fact]
   public async Task ServerStatus_GivesTheSessionsAndTheMeanCallDuration()
   {
      var client = Client("status-1");
      // One call is made first, so that a session exists and at least one call duration has been
      // recorded before the status is read.
      await client.GetAsync("api/MainSystemConnection/app-server-name");

      // The route is written in lower case here, unlike the other tests, and it still resolves.
      var status = JsonDocument.Parse(await client.GetStringAsync("api/mainsystemconnection/get-server-status")).RootElement;

      Assert.True(status.GetProperty("sessionCount").GetUInt32() >= 1);
      Assert.True(status.GetProperty("apiCallDurationAvg").GetDouble() > 0);
      Assert.Equal("", status.GetProperty("errorMessage").GetString());
   }

   public void Dispose() => _factory.Dispose();
}

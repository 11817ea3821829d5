/*
 * Test helpers that start the program on a test database and return an HTTP client that is already
 * logged in. Factory registers an IniCod for the database as the ICodFileManager and then applies
 * any extra services the caller passes. LoginAsync seeds a user, sets a session header on the
 * client and connects through SoapAsync. SoapAsync wraps one contract method in a SOAP 1.2
 * envelope and returns the text of that method's Result element.
 */
using System.Text;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;

namespace Welletec.Plm.Tests.MeasureEffectivity;

/// <summary> The program with a client logged into the database (user ivanov, over the SOAP endpoint). </summary>
internal static class ProgramSession
{
   public static async Task<HttpClient> LoginAsync(AppServerDatabase db, AppServerFactory factory, string session)
   {
      // The user row stores the hex of the password hash in the PostgreSQL '\x' hex literal form.
      // With 'on conflict do nothing', many tests can log in as the same user on one database.
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      db.Execute($"insert into md_types.users (name, status, auth_data) values ('ivanov', 0, '\\x{hash}') on conflict do nothing");
      var client = factory.CreateClient();
      // Every later request from this client carries the caller's session value.
      client.DefaultRequestHeaders.Add("web-loodsman-session", session);
      await SoapAsync(client, "IMainSystemConnectionContract", "ConnectToDBEx", ("stDBName", db.Name), ("stUser", "ivanov"), ("stPassword", "secret"));
      return client;
   }

   /// <summary> A contract's method called over the SOAP endpoint; its result element's text. </summary>
   public static async Task<string> SoapAsync(HttpClient client, string contract, string method, params (string Name, object Value)[] args)
   {
      const string soap = "http://www.w3.org/2003/05/soap-envelope", ns = "http://tempuri.org/";
      var body = string.Concat(args.Select(a => $"<{a.Name}>{a.Value}</{a.Name}>"));
      var response = await client.PostAsync("/AppServer.svc", new StringContent(
         $"<s:Envelope xmlns:s=\"{soap}\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header><a:Action s:mustUnderstand=\"1\">" +
         $"{ns}{contract}/{method}</a:Action></s:Header><s:Body><{method} xmlns=\"{ns}\">{body}</{method}></s:Body></s:Envelope>", Encoding.UTF8, "application/soap+xml"));
      response.EnsureSuccessStatusCode();
      // Returns null when the reply has no element named method + "Result" in the request's
      // namespace. Two or more such elements make SingleOrDefault throw.
      return XDocument.Parse(await response.Content.ReadAsStringAsync()).Descendants(XName.Get(method + "Result", ns)).SingleOrDefault()?.Value;
   }

   public static AppServerFactory Factory(AppServerDatabase db, Action<IServiceCollection> services = null) =>
      new() { TestServices = s => { s.AddSingleton<ICodFileManager>(new IniCod(db.Name)); services?.Invoke(s); } };
}

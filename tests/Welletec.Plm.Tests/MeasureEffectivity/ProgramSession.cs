using System.Text;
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
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      db.Execute($"insert into md_types.users (name, status, auth_data) values ('ivanov', 0, '\\x{hash}') on conflict do nothing");
      var client = factory.CreateClient();
      client.DefaultRequestHeaders.Add("web-loodsman-session", session);
      const string soap = "http://www.w3.org/2003/05/soap-envelope", ns = "http://tempuri.org/";
      var login = await client.PostAsync("/AppServer.svc", new StringContent(
         $"<s:Envelope xmlns:s=\"{soap}\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header><a:Action s:mustUnderstand=\"1\">" +
         $"{ns}IMainSystemConnectionContract/ConnectToDBEx</a:Action></s:Header><s:Body><ConnectToDBEx xmlns=\"{ns}\"><stDBName>{db.Name}" +
         "</stDBName><stUser>ivanov</stUser><stPassword>secret</stPassword></ConnectToDBEx></s:Body></s:Envelope>", Encoding.UTF8, "application/soap+xml"));
      login.EnsureSuccessStatusCode();
      return client;
   }

   public static AppServerFactory Factory(AppServerDatabase db, Action<IServiceCollection> services = null) =>
      new() { TestServices = s => { s.AddSingleton<ICodFileManager>(new IniCod(db.Name)); services?.Invoke(s); } };
}

/*
 * Seeds the fixture database with a user whose stored hash comes from the password later sent, two
 * types, a binding of the first type to a class, a link type and one link rule. It then starts the
 * program with an IniCod pointing at that database, logs in over SOAP and asks the REST endpoint
 * three questions. The session header is sent on every request, which ties the SOAP login and the
 * later GET calls to one server session, so the REST calls see the logged-in database.
 */
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Authentication;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerControllers;

/// <summary>
/// api/MetaData/get-link-is-map-bo asked of the program in a session logged into a database whose type is bound to a
/// class with a link rule: the metadata cache read from it answers.
/// </summary>
public sealed class MetaDataTests(AppServerDatabase db) : IClassFixture<AppServerDatabase>
{
   [Fact]
   public async Task LinkIsMapBo_TrueOnlyForTheBoundTypesLinkRule()
   {
      // The hash is written as a hex bytea literal, so logging in with the same password matches
      // the stored value.
      var hash = Convert.ToHexString(PasswordHash.CreateFromPassword("secret").ComputeHash());
      // The rule links type 1 as parent to type 2 as child through link type 5, under binding 10,
      // which ties type 1 to a class.
      db.Execute($"insert into md_types.users (name, status, auth_data) values ('ivanov', 0, '\\x{hash}');" +
         "insert into md_types.types (id, name) values (1, 'Assembly'), (2, 'Part');" +
         "insert into md_types.type_bo (id, id_type, class) values (10, 1, 'Product');" +
         "insert into md_types.link_types (id, name) values (5, 'Consists of');" +
         "insert into md_types.bo_link_rules (id_type_bo, type_and_type_id, child_id, link_id) values (10, 1, 2, 5)");
      using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(db.Name)) };
      var client = factory.CreateClient();
      client.DefaultRequestHeaders.Add("web-loodsman-session", "metadata-1");
      const string soap = "http://www.w3.org/2003/05/soap-envelope", ns = "http://tempuri.org/";
      var login = await client.PostAsync("/AppServer.svc", new StringContent(
         $"<s:Envelope xmlns:s=\"{soap}\" xmlns:a=\"http://www.w3.org/2005/08/addressing\"><s:Header><a:Action s:mustUnderstand=\"1\">" +
         $"{ns}IMainSystemConnectionContract/ConnectToDBEx</a:Action></s:Header><s:Body><ConnectToDBEx xmlns=\"{ns}\"><stDBName>{db.Name}" +
         "</stDBName><stUser>ivanov</stUser><stPassword>secret</stPassword></ConnectToDBEx></s:Body></s:Envelope>", Encoding.UTF8, "application/soap+xml"));
      login.EnsureSuccessStatusCode();

      const string path = "api/MetaData/get-link-is-map-bo?parentTypeName=Assembly&childTypeName=Part&linkTypeName=";
      // Only the rule's exact parent, child and link names give true. An unknown link name gives
      // false, and so does a parent and child that are both Part.
      Assert.Equal("true", await client.GetStringAsync(path + "Consists of"));
      Assert.Equal("false", await client.GetStringAsync(path + "Uses"));
      Assert.Equal("false", await client.GetStringAsync(path.Replace("Assembly", "Part") + "Consists of"));
   }
}

/*
 * Checks that the program, once started, sends its database's pending notices to a transport
 * service whose URL comes from the TRANSPORT_API_URL environment variable. The test seeds three
 * notices, only one of which should go out. An HttpListener on a free port receives the program's
 * POST. The test waits up to 30 seconds for that request, reads its body as a JSON array of XML
 * strings, answers it, and then checks the notice table.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Notifications;

public class NotificationsDeliveryTests
{
   [Fact]
   public async Task TheProgramSendsThePendingNoticesOfItsDatabasesToTheTransport()
   {
      using var database = new AppServerDatabase();
      database.Execute("insert into md_types.users (id, name, fullname, mail, guid, status) values (1, 'ivanov', 'Иван Иванов', 'ivanov@example.org', 'G-1', 0), " +
         "(2, 'petrov', null, '', 'G-2', 0), (3, 'sidorov', null, '', 'G-3', 2);" +
         "insert into md_types.states (id, name) values (4, 'Утвержден'); insert into dt_objects.versions (id, type_name, product, version, state) values (42, 'Деталь', 'Вал', '2', 'Утвержден');" +
         "insert into dt_notify.notifies (id_version, id_user, event_code, event_owner_id, delivery_type) values (42, 2, 3, 1, 1), (42, 2, 5, 1, 2), (42, 3, 3, 1, 1)");
      var port = FreePort();
      using var transport = new HttpListener();
      transport.Prefixes.Add($"http://127.0.0.1:{port}/");
      transport.Start();
      // The wait for a request starts before the program exists, so the program's first call
      // cannot arrive before anyone listens.
      var request = transport.GetContextAsync();

      // The program's settings from the environment, as a deployment gives them.
      Environment.SetEnvironmentVariable("TRANSPORT_API_URL", $"http://127.0.0.1:{port}/");
      HttpListenerContext context;
      string[] messages;
      try
      {
         using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)) };
         // Creating a client is what starts the test server. The client itself is not used and is
         // disposed at once.
         factory.CreateClient().Dispose();
         // WaitAsync throws TimeoutException if no request arrives within 30 seconds, failing the
         // test.
         context = await request.WaitAsync(TimeSpan.FromSeconds(30));
         messages = await JsonSerializer.DeserializeAsync<string[]>(context.Request.InputStream);
         context.Response.Close();
      }
      finally
      {
         // The variable belongs to the whole process, so it is cleared even when the wait or the
         // read fails.
         Environment.SetEnvironmentVariable("TRANSPORT_API_URL", null);
      }

      Assert.Equal("/api/messages/send-formal-message", context.Request.Url!.AbsolutePath);
      // The notice by another delivery and the one to a blocked user are left out.
      var info = XDocument.Parse(Assert.Single(messages!)).Root!.Element("info")!;
      Assert.Equal(("MNS_Event3", "G-2"), (info.Element("notiname")!.Value, info.Element("to")!.Element("recipientguid")!.Value));
      Assert.Contains("Иван Иванов (ivanov)", messages[0]);
      // Each notice is taken once.
      using var db = AppServerDataTests.OpenDb(database.Name);
      Assert.Empty(db.DA_GetNotifies(Result.List));
   }

   /// <summary>
   /// Binds port 0 so the OS picks a free port, reads that port, then releases it for the
   /// HttpListener prefix, which needs a fixed number.
   /// </summary>
   private static int FreePort()
   {
      var listener = new TcpListener(IPAddress.Loopback, 0);
      listener.Start();
      var port = ((IPEndPoint)listener.LocalEndpoint).Port;
      listener.Stop();
      return port;
   }
}

using Microsoft.Extensions.DependencyInjection;
using RabbitMQ.Client;
using Welletec.Plm.AppServer.SSO.Options;
using Welletec.Plm.AppServer.SSO.Utils;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.Tests.AppServerData;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.Sso;

public class SsoQueueAgentTests
{
   [Fact]
   public void TheAgentListensOnItsDatabaseQueueAndTakesNoMessageWithoutTheServerLicence()
   {
      using var database = new AppServerDatabase();
      var settings = new MessageQueueSettings
      {
         SyncSSO = { IsActive = true, SyncDatabases = { new() { DatabaseName = database.Name, IsActive = true } } },
         Connection = { HostName = "127.0.0.1", Port = 5672, VirtualHost = "/", UserName = "guest", Password = "guest", DispatchConsumersAsync = true }
      };
      var queue = RabbitMQInfrastructureService.GetSyncQueueName(database.Name);
      using var broker = new ConnectionFactory { HostName = "127.0.0.1", Port = 5672 }.CreateConnection();
      using var channel = broker.CreateModel();
      try
      {
         using (var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)).AddSingleton(settings) })
         {
            factory.CreateClient();
            Assert.Equal(1u, channel.QueueDeclarePassive(queue).ConsumerCount);
            channel.BasicPublish("", queue, null, """{ "type": 0, "data": "{}" }"""u8.ToArray());
            Assert.True(SpinWait.SpinUntil(() => channel.QueueDeclarePassive(queue).MessageCount == 0, TimeSpan.FromSeconds(10)));
         }
         // The agent waits for the licence, which the stand-in refuses: the message is never acknowledged and goes back.
         Assert.True(SpinWait.SpinUntil(() => channel.QueueDeclarePassive(queue).MessageCount == 1, TimeSpan.FromSeconds(10)));
      }
      finally
      {
         channel.QueueDelete(queue);
      }
   }
}

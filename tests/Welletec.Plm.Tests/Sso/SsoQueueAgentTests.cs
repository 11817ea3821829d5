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
   public void TheAgentListensOnItsDatabaseQueue()
   {
      using var database = new AppServerDatabase();
      var settings = new MessageQueueSettings
      {
         SyncSSO = { IsActive = true, SyncDatabases = { new() { DatabaseName = database.Name, IsActive = true } } },
         Connection = { HostName = "127.0.0.1", Port = 5672, VirtualHost = "/", UserName = "guest", Password = "guest", DispatchConsumersAsync = true }
      };
      // The name comes from the same method the program uses, so test and agent meet on one queue.
      var queue = RabbitMQInfrastructureService.GetSyncQueueName(database.Name);
      using var broker = new ConnectionFactory { HostName = "127.0.0.1", Port = 5672 }.CreateConnection();
      using var channel = broker.CreateModel();
      try
      {
         channel.QueueDeclare(queue, durable: true, exclusive: false, autoDelete: false, arguments: null);
         using var factory = new AppServerFactory { TestServices = s => s.AddSingleton<ICodFileManager>(new IniCod(database.Name)).AddSingleton(settings) };
         // CreateClient starts the host, and with it the queue agent.
         factory.CreateClient();
         Assert.True(SpinWait.SpinUntil(() => channel.QueueDeclarePassive(queue).ConsumerCount == 1, TimeSpan.FromSeconds(30)));
      }
      finally
      {
         // The queue is durable, so it is deleted even when the assert fails.
         channel.QueueDelete(queue);
      }
   }
}

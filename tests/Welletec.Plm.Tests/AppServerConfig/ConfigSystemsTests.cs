/*
 * Resolves each configuration contract from a scope of the started program's services and checks
 * that the service it gets is of that contract's type. It then checks that the metadata cache
 * service and the cache factory contract resolve to one object.
 */
using Microsoft.Extensions.DependencyInjection;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.Tests.AppServerStart;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> The program starts with the configuration systems under their contracts. </summary>
public sealed class ConfigSystemsTests : IClassFixture<AppServerFactory>
{
   private readonly AppServerFactory _factory;

   public ConfigSystemsTests(AppServerFactory factory) => _factory = factory;

   [Fact]
   public void Contracts_resolve_to_their_systems_and_the_cache_is_shared()
   {
      // The two cache lookups below share this scope, so a scoped registration that forwards the
      // factory to the service passes as well as a singleton one.
      using var scope = _factory.Services.CreateScope();
      var services = scope.ServiceProvider;
      foreach (var contract in new[] { typeof(IConfigNotifySystemContract), typeof(INotSupportedContract),
         typeof(ITaskAttributeMetaDataContract), typeof(IViewParamsContract), typeof(IEventHandlerContract), typeof(IClientEventsContract), typeof(ICardContract),
         typeof(IInputTemplatesContract), typeof(IDisplayOptionsContract), typeof(IIntegrationContract), typeof(IConnectionContract) })
         Assert.IsAssignableFrom(contract, services.GetRequiredService(contract));
      Assert.Same(services.GetRequiredService<MetadataCacheService>(), services.GetRequiredService<IMetadataCacheFactory>());
   }
}

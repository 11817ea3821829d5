/*
 * Builds a TypesStorage from rows of types, type classes and class links, and checks its lookups
 * by id and by name. It then checks that a StorageInitializer calls its loader once and hands back
 * the same storage on later calls.
 */
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Xunit;

namespace Welletec.Plm.Tests.AppServerConfig;

/// <summary> The metadata cache built from rows, looked up by id and by name. </summary>
public sealed class MetadataCacheTests
{
   /// <summary>
   /// Classes 10 and 11 attach to Assembly by its name, and the single link hangs on class 10 and
   /// points to Part by name.
   /// </summary>
   private static TypesStorage Types() => new(
      [new MetaType { Id = 1, Name = "Assembly" }, new MetaType { Id = 2, Name = "Part" }],
      [("Assembly", new TypeClass { Id = 10, Class = "Product" }), ("Assembly", new TypeClass { Id = 11, Class = "Kit" })],
      [(10, new ClassLink { LinkTypeName = "Consists of", ChildTypeName = "Part" })]);

   [Fact]
   public void Types_are_found_by_id_and_their_classes_and_links_by_name()
   {
      var types = Types();

      Assert.Equal("Part", types[2].Name);
      Assert.Equal([10, 11], types.GetTypeClasses("Assembly").Select(x => x.Id));
      // Class lookup by type name is case-sensitive, so the lower-case name finds nothing.
      Assert.Empty(types.GetTypeClasses("assembly"));
      Assert.Equal("Part", Assert.Single(types.GetClassLinks(10)).ChildTypeName);
      Assert.Empty(types.GetClassLinks(11));
      Assert.Throws<KeyNotFoundException>(() => types[3]);
   }

   [Fact]
   public void A_storage_is_loaded_once()
   {
      // Counts the loader's calls, which must stay at one after three EnsureInitialized calls.
      int loads = 0;
      var initializer = new StorageInitializer<StatesStorage>(_ =>
      {
         loads++;
         return new StatesStorage([new MetaState { StateId = 5, Name = "Approved" }]);
      });

      Assert.Equal("Approved", initializer.EnsureInitialized(null)[5].Name);
      Assert.Same(initializer.EnsureInitialized(null), initializer.EnsureInitialized(null));
      Assert.Equal(1, loads);
   }
}

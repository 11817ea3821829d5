using System.Collections.Concurrent;
using Welletec.Plm.Common;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
   /// <summary>
   /// Keeps one metadata cache per database (server and database name) for the whole server, until
   /// a change of the metadata clears it.
   /// </summary>
   public class MetadataCacheService : IMetadataCacheFactory
   {
      private readonly ConcurrentDictionary<(string, string), IMetadataCache> _caches = new();

      public IMetadataCache GetMetadata(DbSession db) => _caches.GetOrAdd(Key(db.ConnectionInfo), _ => Create());

      public void ClearCache(DbConnectionInfo connectionInfo) => _caches.TryRemove(Key(connectionInfo), out _);

      /// <summary>
      /// A cache of its own, not shared with other callers.
      /// </summary>
      public IMetadataCache Create() => new DbMetadataCache();

      private static (string, string) Key(DbConnectionInfo connectionInfo) =>
         (connectionInfo.ServerName?.ToUpperInvariant(), connectionInfo.DatabaseName?.ToUpperInvariant());
   }
}

using System;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
   /// <summary>
   /// Loads one storage of the metadata cache on first use, through the session of whoever touches
   /// it first, and keeps it until the cache is dropped.
   /// </summary>
   public class StorageInitializer<T> where T : class
   {
      private readonly Func<DbSession, T> _load;
      private readonly object _lock = new object();
      private T _storage;

      public StorageInitializer(Func<DbSession, T> load)
      {
         _load = load;
      }

      public T EnsureInitialized(DbSession db)
      {
         if (_storage != null)
            return _storage;
         lock (_lock)
            return _storage ??= _load(db);
      }
   }
}

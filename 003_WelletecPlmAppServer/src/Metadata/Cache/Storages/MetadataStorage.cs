using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// The rows of one kind of metadata, by id.
   /// </summary>
   public abstract class MetadataStorage<T>
   {
      private readonly Dictionary<int, T> _items;

      protected MetadataStorage(IEnumerable<T> items, Func<T, int> id)
      {
         _items = items.ToDictionary(id);
      }

      /// <summary>
      /// Throws KeyNotFoundException for an id that is not in the cache.
      /// </summary>
      public T this[int id] => _items[id];

      public IEnumerable<T> Values => _items.Values;
   }
}

/*
 * Indexes life-cycle states by StateId, so each state must reach the constructor only once.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Life-cycle states by id.
   /// </summary>
   public class StatesStorage : MetadataStorage<MetaState>
   {
      public StatesStorage(IEnumerable<MetaState> items)
         : base(items, x => x.StateId)
      {
      }
   }
}

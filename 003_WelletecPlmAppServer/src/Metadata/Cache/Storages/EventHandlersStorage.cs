/*
 * Indexes event handlers by HandlerId; a duplicate id among the loaded rows makes the constructor
 * throw.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Event handlers by id.
   /// </summary>
   public class EventHandlersStorage : MetadataStorage<EventHandler>
   {
      public EventHandlersStorage(IEnumerable<EventHandler> items)
         : base(items, x => x.HandlerId)
      {
      }
   }
}

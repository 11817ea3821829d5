/*
 * Keeps the metadata cache's link types in a dictionary keyed by each type's Id.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Link types by id.
   /// </summary>
   public class LinksStorage : MetadataStorage<MetaLinkType>
   {
      /// <summary>
      /// Two link types with the same Id make the base constructor's ToDictionary throw
      /// ArgumentException.
      /// </summary>
      public LinksStorage(IEnumerable<MetaLinkType> items)
         : base(items, x => x.Id)
      {
      }
   }
}

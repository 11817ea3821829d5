using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Attributes by id.
   /// </summary>
   public class AttributesStorage : MetadataStorage<MetaAttribute>
   {
      public AttributesStorage(IEnumerable<MetaAttribute> items)
         : base(items, x => x.Id)
      {
      }
   }
}
